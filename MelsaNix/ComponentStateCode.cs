namespace MelsaNix
{
    /// <summary>
    /// Class Diagram에서 컴포넌트 클래스들의 이력관리를 위한 Enum입니다.
    /// </summary>
    public enum ComponentStateCode
    {
        /// <summary>
        /// Explicit numbers fix the values other code may depend on; keep them unchanged when
        /// adding states.
        /// </summary>
        Alive = 0,

        Initialized = 1,

        Preparing = 2,

        ReadyToMeasure = 3,

        Measuring = 4,

        Stopping = 5,

        /// <summary>
        /// Error is the highest value at 6.
        /// </summary>
        Error = 6,
    }
}
