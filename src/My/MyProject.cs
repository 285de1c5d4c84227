namespace wordpass.My {

    /// <summary>
    /// The My.MyProject entry that the program reads its command line and assembly info from.
    /// </summary>
    internal static class MyProject {

        private static readonly MyApplication m_Application = new MyApplication();

        internal static MyApplication Application {
            get {
                return m_Application;
            }
        }
    }
}
