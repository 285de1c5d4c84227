namespace wordpass.My {
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.ApplicationServices;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase {
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MyApplication() : 
                base() {
        }
    }
}
