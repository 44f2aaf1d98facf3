using System;
using Inventor;

namespace Autodesk.Inventor.RFATranslator.Translate.Exchange.Utils
{
    /// <summary>
    /// Turns the server's silent operation on until disposed, then restores the former value.
    /// </summary>
    internal class SetSilentOperation : IDisposable
    {
        private InventorServer _invServer;
        private bool _oldSilentOperation;

        public SetSilentOperation(InventorServer invServer)
        {
            _invServer = invServer;
            _oldSilentOperation = invServer.SilentOperation;
            invServer.SilentOperation = true;
        }

        public void Dispose()
        {
            _invServer.SilentOperation = _oldSilentOperation;
        }
    }
}
