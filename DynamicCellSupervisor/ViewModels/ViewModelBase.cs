using EvviRa;

namespace DynamicCellSupervisor.ViewModels
{
    /// <summary>
    /// Base of every view model: EvviRa's ObservableObject (Name, PropertyChanged) with the
    /// RaisePropertyChanged name the view models call.
    /// </summary>
    public class ViewModelBase : ObservableObject
    {
        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
