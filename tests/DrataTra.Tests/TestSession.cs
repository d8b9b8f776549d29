using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// What the screen tests share: local mode on a new database file with a logged-in account, and
    /// a timer that answers the modal windows an action opens.
    /// </summary>
    internal static class TestSession
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// An administrator with the given id, login and session token.
        /// </summary>
        public static Account Administrator(int id, string login, byte[] token)
        {
            Account account = new Account();
            account.id = id;
            account.login = login;
            account.administrator = true;
            account.ownerId = token;
            return account;
        }

        /// <summary>
        /// Local mode as MainForm.Shell sets it up on a new database file, with the account logged in
        /// (AppContext) and registered in RecordService as Login leaves it; the windows open without
        /// a main window. Returns the service facade local mode talks to.
        /// </summary>
        public static object StartLocal(Account account)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            // An empty database file, made as the settings dialog's new-database button makes it.
            Assert.Null(FileValidator.CheckDatabaseFile(file, false));
            DbHelper helper = new DbHelper();
            helper.SetConnectionString("Data Source=" + file);
            DelegateBridge.SetDelay(helper, 5, TimeSpan.FromMinutes(1));
            object facade = typeof(NetworkFacade).GetField("theDriver", Private).GetValue(GetNetwork());
            RecordService service = GetService(facade);

            RecordService.UserSession session = new RecordService.UserSession(account);
            session.SetSendBuffer(new byte[64]);
            session.SetReceiveBuffer(account.ownerId);
            session.SetAuthenticated(true);
            session.SetState(RecordService.SessionState.In);
            ConcurrentDictionary<int, RecordService.UserSession> sessions = (ConcurrentDictionary<int, RecordService.UserSession>)typeof(RecordService).GetField("sessionsById", Private).GetValue(service);
            sessions[account.id] = session;
            AppContext.SetSession(account);
            AppContext.SetMainForm(null);
            return facade;
        }

        /// <summary>
        /// The RecordService that the service facade hands its requests to.
        /// </summary>
        public static RecordService GetService(object facade)
        {
            object query = typeof(ServiceFacade).GetField("queryFacade", Private).GetValue(facade);
            return (RecordService)typeof(QueryFacade).GetField("service", Private).GetValue(query);
        }

        /// <summary>
        /// Stands in front of an interface the program calls through: the named methods get the
        /// test's answer, made from the call's arguments; every other call goes on to the target.
        /// Keeps each call's method name and reply, in order.
        /// </summary>
        public sealed class Answering : RealProxy
        {
            private readonly object target;
            private readonly Dictionary<string, Func<object[], object>> answers;
            public readonly List<KeyValuePair<string, object>> Calls = new List<KeyValuePair<string, object>>();

            public Answering(Type type, object target, Dictionary<string, Func<object[], object>> answers) : base(type)
            {
                this.target = target;
                this.answers = answers;
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Func<object[], object> answer;
                object reply = this.answers.TryGetValue(call.MethodName, out answer) ? answer(call.Args) : call.MethodBase.Invoke(this.target, call.Args);
                this.Calls.Add(new KeyValuePair<string, object>(call.MethodName, reply));
                return new ReturnMessage(reply, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Runs the action with the store of the service that StartLocal set up answering the named
        /// calls (the rows the database would give), then puts the store back.
        /// </summary>
        public static Answering WithStore(Dictionary<string, Func<object[], object>> answers, Action action)
        {
            object facade = typeof(NetworkFacade).GetField("theDriver", Private).GetValue(GetNetwork());
            return Answer(typeof(RecordService).GetField("session", Private), GetService(facade), typeof(IReportingService), answers, action);
        }

        /// <summary>
        /// Runs the action with the named requests between DelegateBridge and the service answered
        /// by the test, then puts the service back.
        /// </summary>
        public static Answering WithGateway(Dictionary<string, Func<object[], object>> answers, Action action)
        {
            return Answer(typeof(NetworkFacade).GetField("theDriver", Private), GetNetwork(), typeof(IQueryGateway), answers, action);
        }

        private static object GetNetwork()
        {
            return typeof(DelegateBridge).GetField("facade", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static Answering Answer(FieldInfo field, object owner, Type type, Dictionary<string, Func<object[], object>> answers, Action action)
        {
            object target = field.GetValue(owner);
            Answering answering = new Answering(type, target, answers);
            field.SetValue(owner, answering.GetTransparentProxy());
            try
            {
                action();
            }
            finally
            {
                field.SetValue(owner, target);
            }
            return answering;
        }

        /// <summary>
        /// Runs the action while a timer answers each modal window it opens (message boxes, pickers,
        /// dialogs) except the wait dialog: answer picks the result (Cancel when it returns null).
        /// Returns the texts each window held, in the order they were shown.
        /// </summary>
        public static List<string> RunClosingDialogs(Action action, Func<Form, DialogResult?> answer = null)
        {
            List<string> shown = new List<string>();
            RunAnswering(action, form =>
            {
                if (form is BusyForm)
                {
                    return false;
                }
                shown.Add(DescribeDialog(form));
                DialogResult? result = answer != null ? answer(form) : null;
                form.DialogResult = result ?? DialogResult.Cancel;
                form.Close();
                return true;
            });
            return shown;
        }

        /// <summary>
        /// Runs the action while a timer hands each modal window it opens to answer, until answer
        /// takes it (returns true).
        /// </summary>
        public static void RunAnswering(Action action, Func<Form, bool> answer)
        {
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Modal && !form.InvokeRequired && !answered.Contains(form) && answer(form))
                    {
                        answered.Add(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs the action; the editor (a DialogBase) it opens gets name in its name box, OK pressed and
        /// is then closed (the unsaved-changes question answered Yes); every other window is closed
        /// after its texts are kept. Returns the texts of those other windows, in order.
        /// </summary>
        public static List<string> SaveNamed(Action action, string name)
        {
            List<string> shown = new List<string>();
            HashSet<Form> pressed = new HashSet<Form>();
            RunAnswering(action, form =>
            {
                if (form is BusyForm || pressed.Contains(form))
                {
                    return false;
                }
                if (form is DialogBase)
                {
                    pressed.Add(form);
                    ((TextBox)form.GetType().GetField("nameTextBox", Private).GetValue(form)).Text = name;
                    Button ok = (Button)typeof(DialogBase).GetField("okButton", Private).GetValue(form);
                    // Pressed from the dialog's own loop, so the error box it shows gets the timer.
                    form.BeginInvoke(new Action(() =>
                    {
                        ok.PerformClick();
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }));
                    return true;
                }
                shown.Add(DescribeDialog(form));
                form.DialogResult = DialogResult.Yes;
                form.Close();
                return true;
            });
            return shown;
        }

        /// <summary>
        /// The window's title and every string it holds (a message box keeps its text in a field).
        /// </summary>
        private static string DescribeDialog(Form form)
        {
            List<string> texts = new List<string>();
            texts.Add(form.Text);
            for (Type type = form.GetType(); type != typeof(Form); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType == typeof(string) && field.GetValue(form) != null)
                    {
                        texts.Add((string)field.GetValue(form));
                    }
                }
            }
            return string.Join("\n", texts);
        }
    }
}
