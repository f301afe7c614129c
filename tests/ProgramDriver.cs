using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Framework.Controls;
using SourceGrid2;
using Xunit;

namespace TORNEVAN.Tests
{
    /// <summary>
    /// The program started on a scratch project folder, as Program.Main starts it, with ways to
    /// reach the screens' controls and to answer the modal dialogs they open.
    /// </summary>
    internal sealed class ProgramDriver : IDisposable
    {
        public readonly string Folder;
        public Frame MainWindow;

        /// <summary>
        /// Starts the program on a new folder; prepare may first put files into it.
        /// </summary>
        public ProgramDriver(Action<string> prepare = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "tornevan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            if (prepare != null)
                prepare(Folder);
            Start();
        }

        public string FilePath(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Closes the main window without questions and starts the program again on the folder.
        /// </summary>
        public void Restart()
        {
            MainWindow.Dispose();
            Start();
        }

        private void Start()
        {
            MainWindow = Program.CreateMainWindow(new[] { Folder });
            MainWindow.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Opens a screen with its button on the OL bar, as the user does, and returns it.
        /// </summary>
        public T Open<T>(string olButton) where T : Form
        {
            Get<Button>(MainWindow, olButton).PerformClick();
            Application.DoEvents();
            return (T)MainWindow.ActiveMdiChild;
        }

        /// <summary>
        /// Runs a command of the main window's menus, e.g. "mnuEditCopy", which must be enabled.
        /// </summary>
        public void Menu(string menuItem)
        {
            MenuItem item = Get<MenuItem>(MainWindow, menuItem);
            Assert.True(item.Enabled && item.Parent is MenuItem && ((MenuItem)item.Parent).Enabled, menuItem + " is disabled");
            item.PerformClick();
            Application.DoEvents();
        }

        public void Dispose()
        {
            MainWindow.Dispose();
            Directory.Delete(Folder, true);
        }

        public static string Msg(string id)
        {
            return AppUtil.GetMessage(id);
        }

        /// <summary>
        /// The text a grid shows in a cell, and in each cell of a row.
        /// </summary>
        public static string Text(GridVirtual grid, int row, int column)
        {
            return grid.GetCell(row, column).GetDisplayText(new Position(row, column));
        }

        public static string[] Row(GridVirtual grid, int row)
        {
            string[] texts = new string[grid.ColumnsCount];
            for (int column = 0; column < texts.Length; column++)
                texts[column] = Text(grid, row, column);
            return texts;
        }

        /// <summary>
        /// Reads a private field of an object, e.g. a screen's grid.
        /// </summary>
        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Runs the action while a timer answers each modal dialog it opens, in order, with the
        /// given answers; a dialog with no answer left is cancelled. Returns each dialog's text.
        /// </summary>
        public static List<string> Dialogs(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> pending = new Queue<Action<Form>>(answers);
            List<Form> seen = new List<Form>();
            List<string> texts = new List<string>();
            List<Timer> timers = new List<Timer>();
            EventHandler tick = null;
            tick = delegate(object sender, EventArgs e)
            {
                Form dialog = null;
                foreach (Form form in new List<Form>(EnumerateOpenForms()))
                {
                    if (form.Modal && form.Visible && !seen.Contains(form))
                        dialog = form;
                }
                if (dialog == null)
                    return;

                // A timer does not tick again while its handler runs, so a new one watches for
                // the dialogs that this answer opens.
                ((Timer)sender).Stop();
                Watch(timers, tick);
                seen.Add(dialog);
                texts.Add(TextOf(dialog));
                if (pending.Count > 0)
                    pending.Dequeue()(dialog);
                else
                    dialog.DialogResult = DialogResult.Cancel;
            };
            Watch(timers, tick);
            try
            {
                action();
            }
            finally
            {
                foreach (Timer timer in timers)
                    timer.Dispose();
            }
            Assert.Empty(pending);
            return texts;
        }

        private static void Watch(List<Timer> timers, EventHandler tick)
        {
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += tick;
            timers.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// Answers a message box or dialog with the given result.
        /// </summary>
        public static Action<Form> Answer(DialogResult result)
        {
            return delegate(Form dialog) { dialog.DialogResult = result; };
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        /// <summary>
        /// A message box's message, the question of a question box, or another dialog's caption.
        /// </summary>
        private static string TextOf(Form dialog)
        {
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
                return (string)message.GetValue(dialog);
            if (dialog is MessageBoxEx)
                return dialog.Controls[0].Text;
            return dialog.Text;
        }
    }
}
