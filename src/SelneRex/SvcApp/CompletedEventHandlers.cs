namespace SelneRex.SvcApp
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void CallCompletedEventHandler(object sender, CallCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void BlockCompletedEventHandler(object sender, BlockCompletedEventArgs e);
}
