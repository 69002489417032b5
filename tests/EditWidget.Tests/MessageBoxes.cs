using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Application.OpenForms is shared by all threads, so a test class running beside another
// could close and read the other's message boxes: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EditWidget.Tests
{
    // Runs an action that may open modal message boxes, closes each box from a timer on the
    // same thread and returns the texts they showed.
    static class MessageBoxes
    {
        public static List<string> Dismiss(Action action)
        {
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown.AddRange(box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string))
                        .Select(f => (string)f.GetValue(box))
                        .Where(t => !string.IsNullOrEmpty(t)));
                    box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }
    }
}
