/*
 * Manages a set of views inside a WPF window. Each appended view is hidden, bound to its view
 * model and placed in the activity panel, and SetActiveView collapses the current view and shows
 * another. Navigators form a tree: the root, built from a window, creates the Mediator, while
 * children share it and register with their parent, so each delivered message is pushed
 * depth-first through children before the navigator and its own view models. Popups are held only
 * by the root; children forward ShowPopup calls upward, and showing a popup pumps the dispatcher
 * until its completion event stores a result. The expected order is construct, AppendView,
 * optionally set popups, then Begin.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace EvviRa
{
    public class ApplicationNavigatorBase
    {
        public event NavigationRequestedDelegate NavigationRequested;
        /// <summary>
        /// Navigable views in the order they were appended; lookups and message delivery walk them
        /// in that order.
        /// </summary>
        private ANViewEntryCollection _uiElements = new ANViewEntryCollection();
        /// <summary>
        /// The entry currently visible; null until SetActiveView first succeeds.
        /// </summary>
        protected ANViewEntry _activeView;
        /// <summary>
        /// The first entry ever appended, which Begin shows.
        /// </summary>
        protected ANViewEntry _defaultView;
        /// <summary>
        /// The built-in popup currently shown by ShowPopup, copied from one of the five slots
        /// below.
        /// </summary>
        private ANPopupEntry _popup;
        private ANPopupEntry _okPopup;
        private ANPopupEntry _okCancelPopup;
        private ANPopupEntry _yesNoPopup;
        private ANPopupEntry _yesNoCancelPopup;
        private ANPopupEntry _progressPopup;
        /// <summary>
        /// Written by ViewModel_PopupCompleted. Null means the popup is still open, and both show
        /// methods loop until it is set.
        /// </summary>
        private PopupResultObject _popupResult;
        /// <summary>
        /// Children add themselves here in their constructor so that PushMediatorMessage reaches
        /// them.
        /// </summary>
        private List<ApplicationNavigatorBase> _childNavigators = new List<ApplicationNavigatorBase>();
        private ANCustomPopupEntryCollection _customPopups = new ANCustomPopupEntryCollection();
        /// <summary>
        /// Created by the root constructor; a child takes its parent's instance, so the whole tree
        /// shares one queue.
        /// </summary>
        private Mediator _mediator = null;

        private Grid _rootSpace;
        private Panel _chrome;
        private Window _frame;
        private Panel _activitySpace;
        private ApplicationNavigatorBase _parent;
        /// <summary>
        /// The DefaultView property reads and writes this field, which is separate from
        /// _defaultView; Begin shows _defaultView.
        /// </summary>
        private ANViewEntry _defaultViewEntry;


        public System.Windows.Controls.Grid RootSpace
        {
          get { return _rootSpace; }
          set { _rootSpace = value; }
        }

        public System.Windows.Controls.Panel Chrome
        {
          get { return _chrome; }
          set { _chrome = value; }
        }

        public System.Windows.Window Frame
        {
          get { return _frame; }
          set { _frame = value; }
        }

        protected System.Windows.Controls.Panel ActivitySpace
        {
          get { return _activitySpace; }
          set { _activitySpace = value; }
        }

        private ApplicationNavigatorBase Parent
        {
          get { return _parent; }
          set { _parent = value; }
        }

        /// <summary>
        /// Root constructor. The window's Content must be a Grid, and both panel arguments must be
        /// Panels, or the casts throw. The Mediator binds its timer to the current thread's
        /// dispatcher, so build this on the UI thread.
        /// </summary>
        public ApplicationNavigatorBase(Window window, object chromePanel, object activityPanel)
        {
            Frame = window;
            RootSpace = (Grid)Frame.Content;
            Chrome = (Panel)chromePanel;
            ActivitySpace = (Panel)activityPanel;
            _mediator = new Mediator();

            _mediator.MediatorMessageReceived += new MediatorMessageTransferDelegate(_mediator_MediatorMessageReceived);
        }

        /// <summary>
        /// Runs on the mediator's timer tick, on the dispatcher thread, for each dequeued message.
        /// </summary>
        void _mediator_MediatorMessageReceived(object sender, MediatorMessage message)
        {
            //
            //-- Forward the received message to anyone subscribed to it
            //
            PushMediatorMessage(message);
        }

        /// <summary>
        /// Child constructor. Frame, RootSpace and Chrome stay null, which is why popup setup and
        /// display go through the root. The parent must be non-null because its Mediator is read at
        /// once.
        /// </summary>
        public ApplicationNavigatorBase(ApplicationNavigatorBase parent, object activityPanel)
        {
            Parent = parent;
            _mediator = parent.Mediator;

            Parent._childNavigators.Add(this);
            ActivitySpace = (Panel)activityPanel;
        }

        public ANViewEntry DefaultView
        {
          get { return _defaultViewEntry;  }
          set { _defaultViewEntry = value; }
        }

        //
        //   Mediator accessor
        //
        public Mediator Mediator
        {
            get
            {
                return _mediator;
            }
        }

        //
        //-- child classes may override this
        //
        protected virtual void ProcessMediatorMessage(MediatorMessage msg)
        {
        }

        /// <summary>
        /// Delivers depth-first with children first. For a root R with child C, the order is C's
        /// children, then C.ProcessMediatorMessage, then C's registered view models, then
        /// R.ProcessMediatorMessage, then R's registered view models. Every appended entry must
        /// have a non-null ViewModel.
        /// </summary>
        public void PushMediatorMessage(MediatorMessage msg)
        {
            //
            //-- Pass the message to any children first
            //
            if (_childNavigators != null)
            {
                if (_childNavigators.Count > 0)
                {
                    foreach (ApplicationNavigatorBase child in _childNavigators)
                    {
                        child.PushMediatorMessage(msg);
                    }
                }
            }

            //
            //  -- Now pop the message.  This give children a higher priority
            //     as the parent nav's state may depend on what happens in
            //     the child navigators
            //
            ProcessMediatorMessage(msg);

            // Only view models registered for this MessageID receive it; the others are skipped.
            foreach (ANViewEntry ve in _uiElements)
            {
                if (ve.ViewModel.IsRegisteredToReceiveMediatorMessage(msg.MessageID))
                {
                    ve.ViewModel.PushMediatorMessage(msg);
                }
            }
        }

        /// <summary>
        /// A null entry, or one without a view, leaves the current view shown. Passing the already
        /// active entry collapses it, activates it again and shows it again.
        /// </summary>
        public void SetActiveView(ANViewEntry obj)
        {
            if (obj == null)
            {
                //-- Active view can be set to null to indicate the absense
                //   of a view
                return;
            }

            if (obj.View == null)
            {
                return;
            }

            if (_activeView != null)
            {
                _activeView.View.Visibility = Visibility.Collapsed;
            }

            // Activate runs while the view is still collapsed, before it becomes visible.
            obj.ViewModel.Activate();
            obj.View.Visibility = Visibility.Visible;
            _activeView = obj;
        }

        /// <summary>
        /// Duplicates are detected by view-model reference, and for these the method returns false
        /// with nothing changed. The view must be non-null. It starts collapsed, so only
        /// SetActiveView ever shows it. The first entry appended becomes the default.
        /// </summary>
        public bool AppendView(Control view, ViewModelObject viewModel)
        {
            ANViewEntry newentry = null;

            if (ViewModelExists(viewModel) == true)
            {
               //-- This view and viewmodel already added
               //
               return false;    
            }

            newentry = new ANViewEntry(view, viewModel);
            newentry.View.Visibility = Visibility.Collapsed;
            viewModel.Navigator = this;
            newentry.View.DataContext = viewModel;
            _uiElements.Add(newentry);

            if (_defaultView == null)
            {
                _defaultView = newentry;
            }

            //
            //-- Let the view model inherit the parent's list of
            //   naviable views
            //
            newentry.ViewModel.SetParent(this);

            // The view joins the activity panel only after it is collapsed and bound, so it never
            // appears unbound.
            ActivitySpace.Children.Add(newentry.View);

            return true;
        }

        /// <summary>
        /// With no views appended, this returns before the mediator starts. Until Start runs,
        /// PostMediatorMessage rejects messages.
        /// </summary>
        public void Begin()
        {
            if (_uiElements.Count < 1)
            {
                //-- can't go anywhere...
                return;
            }

            // Only the root starts the shared mediator, which clears its queue, and shows the
            // window. A child only activates its own default view.
            if (Parent == null)
            {
                //-- Let's get rolling -- message queue should be hot
                //
                _mediator.Start();

                if (Frame != null)
                {
                    Frame.Show();
                }
            }
            else
            {
               //-- Parent will show the window...
            }

            SetActiveView(_defaultView);
        }

        /// <summary>
        /// On a child navigator this returns silently. The same rule holds for the other four popup
        /// setters.
        /// </summary>
        public void SetOkPopup(Control view, string okText)
        {
            if (Parent != null)
            {
                //-- Popups are only held by the head nav
                //
                return;
            }

            SetPopupInternal(view, new OkPopupViewModel(okText), ref _okPopup);
        }

        public void SetOkCancelPopup(Control view, string okText, string cancelText)
        {
            if (Parent != null)
            {
                //-- Popups are only held by the head nav
                //
                return;
            }

            SetPopupInternal(view, new OkCancelPopupViewModel(okText, cancelText), ref _okCancelPopup);
        }

        public void SetYesNoPopup(Control view, string yesText, string noText)
        {
            if (Parent != null)
            {
                //-- Popups are only held by the head nav
                //
                return;
            }

            SetPopupInternal(view, new YesNoPopupViewModel(yesText, noText), ref _yesNoPopup);
        }

        public void SetYesNoCancelPopup(Control view, string yesText, string noText, string cancelText)
        {
            if (Parent != null)
            {
                //-- Popups are only held by the head nav
                //
                return;
            }

            SetPopupInternal(view, new YesNoCancelPopupViewModel(yesText, noText, cancelText), ref _yesNoCancelPopup);
        }

        /// <summary>
        /// The dispatcher is handed to the progress view model for its own use.
        /// </summary>
        public void SetProgressPopup(Control view, string cancelText, Dispatcher dispatcher)
        {
            if (Parent != null)
            {
                //-- Popups are only held by the head nav
                //
                return;
            }

            SetPopupInternal(view, new ProgressPopupViewModel(cancelText, dispatcher), ref _progressPopup);
        }

        /// <summary>
        /// The first call for a slot creates the entry and keeps this viewModel. Later calls for
        /// the same slot remove the old control from RootSpace and attach the new one to the
        /// existing view model, so the viewModel passed on those calls is not stored. A null view
        /// throws.
        /// </summary>
        private void SetPopupInternal(Control view, PopupObject viewModel, ref ANPopupEntry entry)
        {
            int rows;
            int cols;

            if (view == null)
			{
                //-- Can't have a null view
                //
                throw new System.Exception("View cannot be null");
            }

            if (entry == null)
            {
                entry = new ANPopupEntry();
                entry.ViewModel = viewModel;
            }
            else
            {
                RootSpace.Children.Remove(entry.View);
            }

            entry.View = view;
            entry.View.Visibility = Visibility.Collapsed;
            entry.View.DataContext = entry.ViewModel;
            RootSpace.Children.Add(entry.View);

            //-- if this is a grid, try to set the popup's span equal to
            //   the rowspace...
            //
            rows = RootSpace.RowDefinitions.Count;
            // The popup is spanned over the whole root grid so it overlays everything. For
            // example, 3 rows and 2 columns give RowSpan 3 and ColumnSpan 2. A grid with no
            // definitions keeps the default span of 1.
            if (rows > 0)
            {
                entry.View.SetValue(Grid.RowSpanProperty, rows);
            }

            //-- if this is a grid, try to set the popup's span equal to
            //   the columnspace...
            //
            cols = RootSpace.ColumnDefinitions.Count;
            if (cols > 0)
            {
                entry.View.SetValue(Grid.ColumnSpanProperty, cols);
            }

            //
            //-- Get notified if a popup has completed
            //
            entry.ViewModel.PopupCompleted -= new PopupCompetedDelegate(ViewModel_PopupCompleted);
            // Unsubscribing first means repeated calls for the same slot leave exactly one handler
            // attached.
            entry.ViewModel.PopupCompleted += new PopupCompetedDelegate(ViewModel_PopupCompleted);
        }

        /// <summary>
        /// The control is added to RootSpace collapsed, and the type is stored for a later
        /// ShowCustomPopup. A null view throws.
        /// </summary>
        public void AddCustomPopup(Control view, System.Type viewModelType)
        {
            int rows;
            int cols;
            int idx;

            if (view == null)
            {
                //-- Can't have a null view
                //
                throw new System.Exception("View cannot be null");
            }

            // BaseType must equal PopupObject exactly, so a class derived from another PopupObject
            // subclass is rejected.
            if (viewModelType.BaseType != typeof(PopupObject))
            {
                throw new System.Exception("ViewModelType must be inherited from PopupObject");
            }

            // The control is added to the grid before the duplicate check, so a repeated type
            // still places its control there, collapsed, but it is not stored.
            view.Visibility = Visibility.Collapsed;
            RootSpace.Children.Add(view);

            //-- if this is a grid, try to set the popup's span equal to
            //   the rowspace...
            //
            rows = RootSpace.RowDefinitions.Count;
            if (rows > 0)
            {
                view.SetValue(Grid.RowSpanProperty, rows);
            }

            //-- if this is a grid, try to set the popup's span equal to
            //   the columnspace...
            //
            cols = RootSpace.ColumnDefinitions.Count;
            if (cols > 0)
            {
                view.SetValue(Grid.ColumnSpanProperty, cols);
            }

            //
            //-- Check to see if the entry already exists
            //
            for (idx = 0; idx < _customPopups.Count; idx++)
            {
                // The first registration for a type wins; later ones return here.
                if (_customPopups[idx].ViewModelType == viewModelType)
                {
                    return;
                }
            }

            //
            //--  Sanity cleared, store the popup.  Since it's custom, it'll need to be
            //    hooked up in the ShowCustomPopup method when it's called
            //
            _customPopups.Add(new ANCustomPopupEntry(view, viewModelType));
        }

        /// <summary>
        /// Blocks the caller while keeping the UI alive, until the chosen popup raises
        /// PopupCompleted. A child forwards the call up to the root. The Progress type requires an
        /// IProgressObject in initdata, and Custom returns null at once. If dispatcher shutdown
        /// begins, the popup is hidden and a Cancel result is returned.
        /// </summary>
        public PopupResultObject ShowPopup(PopupType type, string caption, string message, object initdata = null)
        {
            if (Parent != null)
            {
                return Parent.ShowPopup(type, caption, message, initdata);
            }

            switch (type)
            {
                case PopupType.OkOnly:
                    _popup = _okPopup;
                    break;

                case PopupType.OkCancel:
                    _popup = _okCancelPopup;
                    break;

                case PopupType.YesNo:
                    _popup = _yesNoPopup;
                    break;

                case PopupType.YesNoCancel:
                    _popup = _yesNoCancelPopup;
                    break;

                case PopupType.Progress:
                    if (initdata == null)
                    {
                        throw new System.Exception("A progress popup MUST have an IProgressObject as its initializer");
                    }

                    if ((initdata is IProgressObject) == false)
                    {
                        throw new System.Exception("A progress popup MUST have an IProgressObject as its initializer");
                    }

                    _popup = _progressPopup;
                    (_popup.ViewModel as ProgressPopupViewModel).SetProcess(initdata as IProgressObject);
                    break;

                case PopupType.Custom:
                    //
                    //-- Use the ShowCustomPopup method when this enum is set
                    //
                    return null;
            }

            _popup.ViewModel.Caption = caption;
            _popup.ViewModel.Text = message;
            _popup.View.Visibility = Visibility.Visible;

            // Clearing the result before the loop stops a result left by an earlier popup from
            // ending this loop at once.
            _popupResult = null;

            //
            //-- Now spin the gui loop until the popup's completed
            //
            while (_popupResult == null)
            {
                // Each pass runs pending dispatcher work, including user input on the popup and
                // mediator timer ticks.
                DoEvents();

                if (System.Windows.Threading.Dispatcher.CurrentDispatcher.HasShutdownStarted == true)
                {
                    _popup.View.Visibility = Visibility.Collapsed;
                    break;
                }
            }

            // Only reached when dispatcher shutdown broke the loop.
            if (_popupResult == null)
            {
                return new PopupResultObject(PopupResult.Cancel);
            }

            _popup.View.Visibility = Visibility.Collapsed;

            return _popupResult;
        }

        /// <summary>
        /// Looks up the registered entry by the exact runtime type of viewmodel and returns null if
        /// none matches. It then subscribes to completion, binds the view model to the stored
        /// control, copies caption, text and initdata, and pumps the dispatcher just as ShowPopup
        /// does.
        /// </summary>
        public PopupResultObject ShowCustomPopup(PopupObject viewmodel, string caption, string message, object initdata = null)
        {
            if (Parent != null)
            {
                return Parent.ShowCustomPopup(viewmodel, caption, message, initdata);
            }

            //
            //-- See if the type has already been added
            //
            ANCustomPopupEntry ce = null;
            for (int idx = 0; idx < _customPopups.Count; idx++)
            {
                if (_customPopups[idx].ViewModelType == viewmodel.GetType())
                {
                    ce = _customPopups[idx];
                    break;
                }
            }

            if (ce == null)
            {
                //-- Never added ...
                //
                return null;
            }

            //-- Route the complete event
            //
            viewmodel.PopupCompleted += new PopupCompetedDelegate(ViewModel_PopupCompleted);

            //-- hot wire the view
            //
            ce.View.DataContext = viewmodel;

            // These are set after DataContext is assigned, so the bound view reflects them through
            // change notification if PopupObject raises it.
            viewmodel.Caption = caption;
            viewmodel.Text = message;
            viewmodel.InitializationData = initdata;

            ce.View.Visibility = Visibility.Visible;
            _popupResult = null;

            //
            //-- Now spin the gui loop until the popup's completed
            //
            while (_popupResult == null)
            {
                DoEvents();

                if (System.Windows.Threading.Dispatcher.CurrentDispatcher.HasShutdownStarted == true)
                {
                    ce.View.Visibility = Visibility.Collapsed;
                    break;
                }
            }

            if (_popupResult == null)
            {
                return new PopupResultObject(PopupResult.Cancel);
            }

            // The handler is removed after a normal completion because a new view-model instance
            // is subscribed on every call.
            viewmodel.PopupCompleted -= new PopupCompetedDelegate(ViewModel_PopupCompleted);
            ce.View.Visibility = Visibility.Collapsed;

            return _popupResult;
        }

        /// <summary>
        /// Pushes a nested DispatcherFrame and queues ExitFrame at Background priority. Input and
        /// Normal-priority work, such as mediator ticks, therefore run before the frame ends, and
        /// the method returns after one such pass.
        /// </summary>
        private void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        } 
       
        /// <summary>
        /// Shared by every popup. Storing the sender's Results ends whichever show loop is
        /// spinning. The sender must be a PopupObject.
        /// </summary>
        void ViewModel_PopupCompleted(object sender, EventArgs e)
        {
            //-- This tells the gui loop that it can now feed data back
            //   to its caller
            //
            _popupResult = ((PopupObject)sender).Results;
        }

        /// <summary>
        /// By default this returns the entry whose view model has the same runtime type as the
        /// source, which is the source's own entry, or null. The directive is ignored here, and
        /// subclasses override it to pick a target.
        /// </summary>
        protected virtual ANViewEntry OnNavigate(ViewModelObject srceViewModel, string directive)
        {
            for (int idx = 0; idx < _uiElements.Count; idx++)
            {
                if (srceViewModel.GetType() == _uiElements[idx].ViewModel.GetType())
                {
                    return _uiElements[idx];
                }
            }

            return null;
        }

        /// <summary>
        /// Does not switch views itself. It hands the chosen entry and directive to
        /// NavigationRequested subscribers, who decide, for example by calling SetActiveView. A
        /// null source does nothing.
        /// </summary>
        public virtual void Navigate(ViewModelObject srceViewModel, string directive)
        {
            ANViewEntry viewEntry = null;
            string newDirective;
            NavigateViewsEventArgs args = null;

            if (srceViewModel == null)
            {
                return;
            }

            // A null directive becomes "", and others are normalised, so "  Next " becomes "next".
            if (directive == null)
            {
                newDirective = "";
            }
            else
            {
                newDirective = directive.Trim().ToLower();
            }

            // With no subscribers, OnNavigate is not even called.
            if (NavigationRequested == null)
            {
                //-- No one is listening
                //
                return;
            }

            viewEntry = OnNavigate(srceViewModel, newDirective);
            if (viewEntry == null)
            {
                //
                //-- Return if nothing needs to change...
                //
                return;
            }

            // The event args trim and lowercase again, which leaves an already normalised
            // directive unchanged.
            args = new NavigateViewsEventArgs(viewEntry, newDirective);
            NavigationRequested(this, args);
        }

        //
        //-- In case subclasses need access to this stuff
        //
        public ANViewEntry GetView(Control obj)
        {
            if (obj == null)
            {
                return null;
            }

            // Matches on the control's runtime type, not on the instance, so the first appended
            // view of that type is returned.
            for (int idx = 0; idx < _uiElements.Count; idx++)
            {
                if (_uiElements[idx].View.GetType() == obj.GetType())
                {
                    return _uiElements[idx];
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on view-model runtime type, so any instance of an appended view model's type
        /// finds its entry.
        /// </summary>
        public ANViewEntry GetView(ViewModelObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            for (int idx = 0; idx < _uiElements.Count; idx++)
            {
                if (_uiElements[idx].ViewModel.GetType() == obj.GetType())
                {
                    return _uiElements[idx];
                }
            }

            return null;
        }

        /// <summary>
        /// Exact type equality; a subclass of the given type does not match.
        /// </summary>
        public ANViewEntry GetView(System.Type type)
        {
            if (type == null)
            {
                return null;
            }

            for (int idx = 0; idx < _uiElements.Count; idx++)
            {
                if (_uiElements[idx].ViewModel.GetType() == type)
                {
                    return _uiElements[idx];
                }
            }

            return null;
        }

        /// <summary>
        /// Compares by reference, unlike GetView, so two instances of the same view-model type both
        /// count as distinct.
        /// </summary>
        public bool ViewModelExists(ViewModelObject viewModel)
        {
            for (int idx = 0; idx < _uiElements.Count; idx++)
            {
                if (viewModel == _uiElements[idx].ViewModel)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
