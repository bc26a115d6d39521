using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // Answers the windows that the code under test opens, so that no test waits on one.
    static class Dialogs
    {
        // Runs the action on this thread; each window it opens is handed to answer until answer
        // says it has dealt with it (by closing it or letting it stay).
        public static void Answer(Action action, Func<Form, bool> answer)
        {
            var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!done.Contains(f) && answer(f)) done.Add(f);
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        public static bool IsMessageBox(Form f) => f.GetType().Name == "MessageBoxForm";

        public static string Text(Form box) =>
            (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);

        // Runs the action and returns the text of every message box it showed, each closed at once.
        public static List<string> CloseBoxes(Action action)
        {
            var texts = new List<string>();
            Answer(action, f =>
            {
                if (IsMessageBox(f)) { texts.Add(Text(f)); f.Close(); }
                return true;
            });
            return texts;
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // A member of a form (or of the class it derives from): a control, or a handler run with
        // empty event arguments.
        public static T Get<T>(object form, string field)
        {
            Type t = form.GetType();
            while (t.GetField(field, Members) == null) t = t.BaseType;
            return (T)t.GetField(field, Members).GetValue(form);
        }

        public static void Click(object form, string handler) => form.GetType().GetMethod(handler, Members).Invoke(form, new object[] { null, EventArgs.Empty });
    }
}
