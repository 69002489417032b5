/*
 * Drives the hole-size dialog InputMB without showing it modally, through ShowThis, OnButSure,
 * OnBtnCancle, OutMessage and the named controls it holds. Each test builds a fresh form and calls
 * ShowThis with a hole type. It then clicks button1 to confirm or button2 to cancel with
 * PerformClick, or raises a key press by reflection. The tests check which rows are visible, the
 * layout, the message handed to OnButSure, and which characters a text box lets through. Message
 * boxes raised by refused input are closed and collected by MessageBoxes.Dismiss.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EditWidget.Tests
{
    public class InputMBTests
    {
        static T Find<T>(InputMB form, string name) where T : Control
        {
            // The true argument searches nested children too. Single throws unless exactly one
            // control has the name, so a renamed or duplicated control fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        static string VisibleRows(InputMB form)
        {
            // The visible names are joined in this fixed order, so the expected strings in the
            // theory below must list rows in the same order.
            var names = new[] { "LabLen", "TxtLen", "LabTiao", "CombTiao", "labWid", "TxtWid", "LabDep", "TxtDep" };
            return string.Join(",", names.Where(n => Find<Control>(form, n).Visible));
        }

        [Theory]
        [InlineData(CX_ImgType.RoundHole, "LabLen,TxtLen")]
        [InlineData(CX_ImgType.HalfRoundHole, "LabLen,TxtLen")]
        [InlineData(CX_ImgType.SquareHole, "LabLen,TxtLen,LabTiao,CombTiao")]
        [InlineData(CX_ImgType.HalfSquarHole, "LabLen,TxtLen,LabTiao,CombTiao,labWid,TxtWid,LabDep,TxtDep")]
        public void ShowThis_ShowsOnlyTheRowsOfTheHoleType(CX_ImgType type, string rows)
        {
            using (var form = new InputMB())
            {
                // Showing the type with all four rows first makes the assertion also check that
                // ShowThis hides rows left visible by an earlier call.
                form.ShowThis(CX_ImgType.HalfSquarHole);
                form.ShowThis(type);
                Assert.Equal(rows, VisibleRows(form));
            }
        }

        [Fact]
        public void ShowThis_FitsAllFourRowsWithCaptionsAboveTheButtons()
        {
            using (var form = new InputMB())
            {
                form.ShowThis(CX_ImgType.HalfSquarHole);
                var group = Find<GroupBox>(form, "groupBox1");
                // Every child of the group box must end within the box's height, so no row is
                // clipped.
                Assert.All(group.Controls.Cast<Control>(), c => Assert.True(c.Bottom <= group.Height, c.Name));
                Assert.All(new[] { "LabLen", "LabTiao", "labWid", "LabDep" }, n => Assert.Equal(System.Drawing.Color.White, Find<Label>(form, n).ForeColor));
                // The buttons must sit below the group and inside the panel's client area.
                Assert.True(Find<Button>(form, "button1").Top >= group.Bottom);
                Assert.True(Find<Button>(form, "button2").Bottom <= Find<Panel>(form, "panel1").ClientSize.Height);
            }
        }

        [Theory]
        [InlineData(CX_ImgType.HalfSquarHole, "TxtLen:150,TxtDep:2,TxtWid:3,CombTiao:正方形,")]
        [InlineData(CX_ImgType.SquareHole, "TxtLen:150,CombTiao:正方形,")]
        [InlineData(CX_ImgType.RoundHole, "TxtLen:150,")]
        [InlineData(CX_ImgType.HalfRoundHole, "TxtLen:150,")]
        [InlineData(CX_ImgType.MainImg, "")]
        public void Confirm_HandsTheSizesToTheCaller(CX_ImgType type, string message)
        {
            using (var form = new InputMB())
            {
                string received = null;
                form.OnButSure += (s, e) => received = form.OutMessage;
                form.ShowThis(type);
                // Nothing is typed, so the message is built from the values the form holds after
                // ShowThis. Each pair ends with a comma, and a type with no rows gives an empty
                // string.
                Find<Button>(form, "button1").PerformClick();
                Assert.Equal(message, received);
            }
        }

        [Theory]
        [InlineData(CX_ImgType.RoundHole, "", "请确保半径不为空")]
        [InlineData(CX_ImgType.RoundHole, "0", "请确保圆半径不为0")]
        [InlineData(CX_ImgType.SquareHole, "1.2.3", "请确保边长不为0")]
        public void Confirm_RefusesEmptyZeroAndUnparsableSizes(CX_ImgType type, string text, string error)
        {
            using (var form = new InputMB())
            {
                bool sure = false;
                form.OnButSure += (s, e) => sure = true;
                form.ShowThis(type);
                // The three cases are an empty size, zero, and text that does not parse as a
                // number. The unparsable case expects the same text as zero.
                Find<TextBox>(form, "TxtLen").Text = text;
                // PerformClick blocks while the modal box is open, and Dismiss closes the box from
                // a timer. The event must not have been raised.
                var shown = MessageBoxes.Dismiss(() => Find<Button>(form, "button1").PerformClick());
                Assert.Contains(error, shown);
                Assert.False(sure);
            }
        }

        [Fact]
        public void Cancel_RaisesOnBtnCancleAndKeepsOutMessage()
        {
            using (var form = new InputMB())
            {
                bool cancelled = false;
                form.OnBtnCancle += (s, e) => cancelled = true;
                form.ShowThis(CX_ImgType.RoundHole);
                // Confirming first sets OutMessage to the default. The later edit and cancel must
                // leave it unchanged, so cancelling does not rebuild the message.
                Find<Button>(form, "button1").PerformClick();
                Find<TextBox>(form, "TxtLen").Text = "7";
                Find<Button>(form, "button2").PerformClick();
                Assert.True(cancelled);
                Assert.Equal("TxtLen:150,", form.OutMessage);
            }
        }

        [Theory]
        [InlineData('7', false)]
        [InlineData('.', false)]
        [InlineData('\b', false)]
        [InlineData('a', true)]
        public void KeyPress_LetsOnlyDigitsDotAndBackspaceThrough(char key, bool blocked)
        {
            using (var form = new InputMB())
            {
                var args = new KeyPressEventArgs(key);
                // OnKeyPress is protected on Control, so it is invoked by reflection. A Handled
                // value of true means the character is blocked.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Find<TextBox>(form, "TxtDep"), new object[] { args });
                Assert.Equal(blocked, args.Handled);
            }
        }
    }
}
