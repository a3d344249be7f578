/*
 * Runs user-supplied background work behind a WPF command, showing a progress window while it runs
 * and reporting the outcome in a message box. Register binds a command to the operation's handler.
 * That handler creates the UIType window, runs Op on a separate task, and forwards each progress
 * report through ProgressChanged together with that window. Running is shared between the handler
 * and the can-execute check, so one instance runs at most one operation at a time. A separate
 * event-args type carries start-up arguments for a later application instance and substitutes an
 * empty array for null.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;


namespace SOLLATRA
{
    namespace AppStructure
    {
        //Allows monitoring of operations' progress from outside
        public class OperationProgressEventArgs<ProgressType> : EventArgs
        {
            private Window m_OperationUI;
            public Window OperationUI { get { return m_OperationUI; } private set { m_OperationUI = value; } }

            private ProgressType m_NewProgress;
            public ProgressType NewProgress { get { return m_NewProgress; } private set { m_NewProgress = value; } }

            public OperationProgressEventArgs(Window UI, ProgressType Value)
            {
                OperationUI = UI;
                NewProgress = Value;
            }
        }

        //Base class for creating UI-based operations
        //UIType: Type of the UI Window class that interacts with user.
        //  Can use this to retrieve progress information as each new portion of work is completed
        //ProgressType: Data type used to report progress back to UI
        public class Operation<UIType, ProgressType> where UIType : Window, new()
        {
            public event OperationProgressHandler<ProgressType> ProgressChanged;

            protected virtual void onProgressChanged(Window UI, ProgressType Value)
            {
                if (ProgressChanged != null)
                    ProgressChanged(this, new OperationProgressEventArgs<ProgressType>(UI, Value));
            }

            private string m_name;
            public string Name { get { return m_name; } private set { m_name = value; } }

            public Operation(string Name)
            {
                this.Name = Name;
                Running = false;
            }

            public bool Running { get; private set; }

            /// <summary>
            /// Must be assigned before the command fires; it receives the progress sink to report
            /// through and the token that is cancelled when the user tries to close the progress
            /// window.
            /// </summary>
            public Action<IProgress<ProgressType>, CancellationToken> Op;

            protected async Task _doOp(IProgress<ProgressType> prog, CancellationToken ct)
            {
                // The token is only handed to Op, not to StartNew, so Op itself must observe it;
                // an exception thrown by Op surfaces at the await in OpCommandHandler.
                await Task.Factory.StartNew(() => { Op(prog, ct); });
            }

            protected ICommand OpCommand;

            protected async void OpCommandHandler(object sender, ExecutedRoutedEventArgs e)
            {
                if (Running)
                {
                }
                else
                {
                    Running = true;
                    // Created on the UI thread so that, as Progress<T> does, its ProgressChanged
                    // callbacks are posted back to that thread, letting handlers update progwnd.
                    var prog = new Progress<ProgressType>();

                    var cts = new CancellationTokenSource();

                    var progwnd = new UIType();

                    var cea = new CancelEventHandler((s, args) =>
                        {
                            // Closing the window does not close it while work runs; it only
                            // requests cancellation, and the window stays open until the task
                            // ends.
                            args.Cancel = true;
                            cts.Cancel();
                        }
                    );

                    progwnd.Owner = Application.Current.MainWindow;
                    progwnd.Closing += cea;
                    progwnd.Title = Name;
                    prog.ProgressChanged += (s, p) =>
                        {
                            onProgressChanged(progwnd, p);
                        };
                    progwnd.Show();
                    Exception failure = null;
                    try
                    {
                        await _doOp(prog, cts.Token);
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception ex) { failure = ex; }
                    // The closing handler is removed first, otherwise Close would be cancelled
                    // again and the window would stay open.
                    progwnd.Closing -= cea;
                    progwnd.Close();

                    // A failure takes precedence over cancellation; if cancellation was requested
                    // but Op returned normally, the result is still reported as canceled.
                    if (failure != null)
                        MessageBox.Show("Operation Failed: " + failure.Message);
                    else if (cts.IsCancellationRequested)
                        MessageBox.Show("Operation Canceled");
                    else
                        MessageBox.Show("Operation Complete");
                    Running = false;
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Keeps the bound command disabled while an operation runs, matching the Running check
            /// in the handler.
            /// </summary>
            protected void OpCanExecute(object sender, CanExecuteRoutedEventArgs e)
            {
                if (!Running)
                    e.CanExecute = true;
                else
                    e.CanExecute = false;
            }

            private CommandBinding _cmdBinding;
            /// <summary>
            /// The binding is kept so Unregister can remove the same instance.
            /// </summary>
            public void Register(CommandBindingCollection CommandCollection, ICommand Command)
            {
                OpCommand = Command;
                _cmdBinding = new CommandBinding(OpCommand, OpCommandHandler, OpCanExecute);
                CommandCollection.Add(_cmdBinding);
            }

            public void Unregister(CommandBindingCollection CommandCollection)
            {
                CommandCollection.Remove(_cmdBinding);
            }
        }

        /// <summary>
        /// Custom event args for the StartupNextInstance event.
        /// </summary>
        public class StartupNextInstanceEventArgs : EventArgs
        {
            readonly string[] m_Args;
            
            private bool _bringToForeground;
            public bool BringToForeground { get { return _bringToForeground; } set {_bringToForeground = value;} }

            public string[] Args { get { return m_Args; } }

            /// <summary>
            /// Initializes a new instance of the StartupNextInstanceEventArgs class.
            /// </summary>
            /// <param name="args"></param>
            public StartupNextInstanceEventArgs(string[] args)
                : this(args, true)
            { }

            /// <summary>
            /// Initializes a new instance of the StartupNextInstanceEventArgs class.
            /// </summary>
            /// <param name="args">The command line arguments.</param>
            /// <param name="bringToFront">if set to <c>true</c> [bring to front].</param>
            public StartupNextInstanceEventArgs(string[] args, bool bringToFront)
            {
                // A null argument list becomes empty, so Args is never null.
                if (args == null)
                    args = new string[0];

                m_Args = args;
                BringToForeground = bringToFront;
            }
        }

    }


}
