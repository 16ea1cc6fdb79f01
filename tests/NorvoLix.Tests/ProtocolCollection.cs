using System;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// Every test class that reaches DeviceProtocol.Istance (the report builders, the forms and the
    /// serial jobs do) joins this collection: its tests run one after another, and the protocol's
    /// foreground thread is ended once, after the last of them, so the test run can exit.
    /// </summary>
    [CollectionDefinition("Protocol")]
    public class ProtocolCollection : ICollectionFixture<ProtocolCollection.Closer>
    {
        public class Closer : IDisposable
        {
            public void Dispose()
            {
                DeviceProtocol.Istance.Close();
            }
        }
    }
}
