using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The group editors that the FMA, folder and page catalogs open, run in local mode: the name is
    /// typed, OK pressed, and the save goes through DelegateBridge to RecordService and comes back
    /// with the database's error for its hidden SQL, which the editor shows; nothing is saved.
    /// </summary>
    public class Ed1EditorTests
    {
        private const int UserId = 41;
        private static readonly byte[] Token = new byte[] { 4, 1, 4, 2, 1 };
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void NewFmaCategoryComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = SaveTyped<CategoryEditDialog>(() => saved = GroupRules.TryGetNextId(out id));

            ObjectReferenceItem reply = DelegateBridge.ConvertAddRequestToObjectReferenceItem(new AddRequest(UserId, Token, "name", null, string.Empty));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewPageGroupComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = SaveTyped<PageGroupEditDialog>(() => saved = PageRules.Create(out id));

            InfoResult reply = DelegateBridge.ConvertInsertKeyRequestToInfoResult(new InsertKeyRequest(UserId, Token, "name", null, string.Empty));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewAccountFolderComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = SaveTyped<FolderEditDialog>(() => saved = FolderRules.ShowNew(out id));

            OutgoingRequest8 request = new OutgoingRequest8();
            request.name = "name";
            request.revision = UserId;
            request.payload = Token;
            GroupResponse reply = DelegateBridge.ConvertOutgoingRequest8ToGroupResponse(request);
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewFmaAccountComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = SaveTyped<FmaAccountEditDialog>(() => saved = RecordRules.TryGetSelectedId(out id));

            CallResult reply = DelegateBridge.ConvertLockRequestToCallResultAlt(new LockRequest(UserId, Token));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        /// <summary>
        /// Runs the action; the editor of type T gets "name" typed and OK pressed, then is closed
        /// (confirming the close); returns the texts of the other windows shown, in order.
        /// </summary>
        private static List<string> SaveTyped<T>(Action action) where T : DialogBase
        {
            List<string> shown = new List<string>();
            bool typed = false;
            TestSession.RunAnswering(action, form =>
            {
                if (form is BusyForm)
                {
                    return false;
                }
                if (form is T)
                {
                    if (typed)
                    {
                        return false;
                    }
                    typed = true;
                    ((TextBox)typeof(T).GetField("nameTextBox", Private).GetValue(form)).Text = "name";
                    Button ok = (Button)typeof(DialogBase).GetField("okButton", Private).GetValue(form);
                    // Posted, so the error box and the close confirmation run in the dialog's own
                    // loop, where the timer answers them.
                    form.BeginInvoke(new Action(() =>
                    {
                        ok.PerformClick();
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }));
                    return true;
                }
                shown.Add(Describe(form));
                form.DialogResult = DialogResult.Yes;
                form.Close();
                return true;
            });
            return shown;
        }

        private static string Describe(Form form)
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
