namespace Sentry.PlatformAbstractions
{
    /// <summary>
    /// An enumeration of the profiles of the .NET Framework
    /// </summary>
    public enum FrameworkProfile
    {
        /// <summary>
        /// The .NET Frameworks client profile.
        /// When Framework profile is client, system calls that are not present in
        /// the .NET client profile will fail. For example, File.SetCreationTime, which
        /// is present in the full .NET profile and not in the full client profile.
        /// | Frameworks in the Client Profile   | Frameworks not in the Client Profile                    |
        /// |------------------------------------|---------------------------------------------------------|
        /// | System.Drawing                     | System.EnterpriseServices                               |
        /// | System.IO.Compression              | System.IO.Log                                           |
        /// | System.Management                  | System.Printing                                         |
        /// | System.Messaging                   | System.Runtime.Remoting                                 |
        /// | System.Net                         | System.Runtime.Serialization                            |
        /// | System.Net.Security                | System.Runtime.Serialization.Formatters.Soap            |
        /// | System.Security                    | System.ServiceModel(Windows Communication Foundation)   |
        /// | System.Security.Permissions        | System.ServiceProcess                                   |
        /// | System.Security.*                  | System.ServiceModel.*                                   |
        /// | System.ServiceModel.Web            | System.ServiceModel.Activation;                         |
        /// | System.ServiceModel.Behaviors      | System.ServiceModel.Activation.Configuration            |
        /// | System.ServiceModel.Channels       | System.ServiceModel.Persistence                         |
        /// | System.ServiceModel.Description    |                                                         |
        /// | System.ServiceModel.Dispatcher     |                                                         |
        /// | System.ServiceModel.Persistence    |                                                         |
        /// | System.Speech.Recognition          |                                                         |
        /// | System.Speech.Synthesis            |                                                         |
        /// | System.Transactions.TransactionMan |                                                         |
        /// | System.Transactions.Transactions   |                                                         |
        /// | agerCommitableTransactions         |                                                         |
        /// | System.Text.Encoding               |                                                         |
        /// | System.Text.RegularExpressions     |                                                         |
        /// | System.Transactions                |                                                         |
        /// | System.Windows.Forms               |                                                         |
        /// | System.Xml                         |                                                         |
        /// | System.Xml.Schema                  |                                                         |
        /// | System.Xml.XPath                   |                                                         |
        /// | System.Xml.XmlSerializer           |                                                         |
        /// </summary>
        Client = 0,

        /// <summary>
        /// The .NET Frameworks full profile. The full .NET Framework profile includes everything
        /// available in the client profile as well as technologies for server applications, such as
        /// ASP.NET, Code Access Security (CAS), and Windows Communication Foundation (WCF).
        /// </summary>
        Full = 1
    }
}
