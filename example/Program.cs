using System;
using System.Windows.Forms;
using EditWidget;

// Shows the hole-size dialog for the hole type named by the first argument
// and prints what the dialog hands back.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var type = (CX_ImgType)Enum.Parse(typeof(CX_ImgType), args[0]);
        var dialog = new InputMB();
        dialog.OnButSure += (s, e) =>
        {
            Console.WriteLine(dialog.OutMessage);
            dialog.HiddenThis();
            Application.Exit();
        };
        dialog.OnBtnCancle += (s, e) =>
        {
            Console.WriteLine("Cancelled");
            Application.Exit();
        };
        dialog.ShowThis(type);
        Application.Run();
    }
}
