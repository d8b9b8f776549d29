/*
 * Runs a delegate asynchronously and blocks the caller until it ends, showing a borderless marquee
 * dialog only if the call takes longer than one second. CallWithWaitDialog starts the call and
 * waits. OnCallCompleted ends the call under a lock on the shared AsyncState and closes the dialog
 * through Invoke. The caller holds that lock until the dialog's Load event releases it, so the
 * callback cannot close the dialog before it is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class BusyForm : System.Windows.Forms.Form {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        
        public BusyForm() {
            this.InitializeComponent();
        }

        private static void CloseDialog(BusyForm dialog) {
            dialog.Close();
        }

        private static void OnCallCompleted<RequestType, ResponseType>(System.IAsyncResult asyncResult) where ResponseType : class {
            BusyForm.AsyncState<RequestType, ResponseType> state = (BusyForm.AsyncState<RequestType, ResponseType>)asyncResult.AsyncState;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(state, ref lockTaken);
                // Both the async callback and the caller's direct call after a fast finish reach
                // here; the flag makes EndInvoke run once and the later arrival return.
                if (state.Completed) {
                    return;
                }
                try {
                    state.Result = state.Operation.EndInvoke(asyncResult);
                }
                catch (System.Exception ex) {
                    // The failure is kept, not thrown on this thread, so the waiting caller can
                    // rethrow it.
                    state.Error = ex;
                }
                state.Completed = true;
                if (state.WaitDialog != null) {
                    // Invoke runs Close on the dialog's UI thread; this can only happen after
                    // OnDialogLoaded released the lock, when the form has a handle and its modal
                    // loop is running.
                    state.WaitDialog.Invoke(new BusyForm.CloseFormHandler(BusyForm.CloseDialog), state.WaitDialog);
                    state.WaitDialog = null;
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(state);
                }
            }
        }

        public static ResponseType CallWithWaitDialog<RequestType, ResponseType>(Projection<RequestType, ResponseType> operation, RequestType request) where ResponseType : class {
            BusyForm.AsyncState<RequestType, ResponseType> state = new BusyForm.AsyncState<RequestType, ResponseType>();
            state.Operation = operation;
            state.Completed = false;
            state.WaitDialog = null;
            System.IAsyncResult asyncResult = operation.BeginInvoke(request, new System.AsyncCallback(BusyForm.OnCallCompleted<RequestType, ResponseType>), state);
            // Example: a call done in 0.4 s signals within the 1000 ms wait and no dialog appears;
            // a 3 s call falls through to the dialog.
            if (asyncResult.AsyncWaitHandle.WaitOne(1000, false)) {
                BusyForm.OnCallCompleted<RequestType, ResponseType>(asyncResult);
            }
            // Held while the dialog is created and attached, so the callback cannot finish between
            // the Completed check and the WaitDialog assignment and leave the dialog open.
            System.Threading.Monitor.Enter(state);
            if (state.Completed) {
                System.Threading.Monitor.Exit(state);
                if (state.Error != null) {
                    throw state.Error;
                }
                return state.Result;
            }
            BusyForm dialog = new BusyForm();
            state.WaitDialog = dialog;
            state.WaitDialog.Load += new System.EventHandler(state.OnDialogLoaded);
            // ShowDialog returns once the callback has closed the dialog through Invoke, and by
            // then Result or Error has been set.
            state.WaitDialog.ShowDialog();
            if (state.Error != null) {
                throw state.Error;
            }
            return state.Result;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new System.Drawing.Point(12, 9);
            this.messageLabel.Name = ResourceStore.ResolveString(-415538653);
            this.messageLabel.Size = new System.Drawing.Size(256, 13);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = UiText.WaitMessage();
            this.progressBar.Location = new System.Drawing.Point(12, 35);
            this.progressBar.Name = ResourceStore.ResolveString(-415514358);
            this.progressBar.Size = new System.Drawing.Size(276, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 70);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(300, 70);
            this.MinimumSize = new System.Drawing.Size(300, 70);
            this.Name = ResourceStore.ResolveString(-415514347);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ResourceStore.ResolveString(-415514347);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private sealed class AsyncState<RequestType, ResponseType> where ResponseType : class {
            public volatile bool Completed;
            public volatile Projection<RequestType, ResponseType> Operation;
            public volatile BusyForm WaitDialog;
            public volatile System.Exception Error;

            public AsyncState() {
                this.Result = default(ResponseType);
            }

            public volatile ResponseType Result;

            /// <summary>
            /// Raised on the UI thread inside ShowDialog, the thread that entered the lock in
            /// CallWithWaitDialog, so Exit here is valid and lets the callback proceed.
            /// </summary>
            public void OnDialogLoaded(object sender, System.EventArgs e) {
                System.Threading.Monitor.Exit(this);
            }
        }

        private delegate void CloseFormHandler(BusyForm dialog);
    }
