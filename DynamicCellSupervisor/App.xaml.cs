using System.Windows;
using DynamicCellSupervisor.ViewModels;

namespace DynamicCellSupervisor
{
    public partial class App : Application
    {
    }
}
