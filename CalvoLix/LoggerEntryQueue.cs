/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace CalvoLix
{
    public class LoggerEntryQueue
    {
        public LoggerEntryQueue()
        {
        }
    }
}
