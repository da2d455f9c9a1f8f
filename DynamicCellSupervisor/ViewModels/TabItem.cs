namespace DynamicCellSupervisor.ViewModels
{
    /// <summary>
    /// One tab of the main window: its header text and the view model shown in it.
    /// </summary>
    public class TabItem
    {
        public string TabName { get; set; }

        public ViewModelBase TabContent { get; set; }
    }
}
