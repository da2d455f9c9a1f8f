using System.ComponentModel;
using System.Windows;
using DynamicCellSupervisor.ViewModels;

namespace DynamicCellSupervisor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Private Members

        /// <summary>
        /// Created in the constructor. Its constructor ends the process if the event bus settings
        /// cannot be found.
        /// </summary>
        private MainViewModel _viewModel;

        #endregion 

        #region Constructor
        

        /// <summary>
        /// Constuctor that initializes all components and sets up the event notifications to the Window's ViewModel.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            
            // Add the event notification handler
            Closing += new CancelEventHandler(MainWindowClosing);

           
            // Instantiate the Base Window View Model
            _viewModel = new MainViewModel();

            // Set the binding context to the instance of the base window's ViewModel
            this.DataContext = _viewModel;
        }
        
        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Shuts down the viewmodel when the window is closing
        /// </summary>
        /// <param name="iSender">object which raised the event</param>
        /// <param name="iE">arguments of the closing event</param>
        void MainWindowClosing(object iSender, CancelEventArgs iE)
        {
            // Exit runs on every close and the close is not cancelled here, so the state machine
            // and repository manager stop as the window closes.
            _viewModel.Exit();
        }

        #endregion Event Handlers
    }
}
