/*
 * Connection view listing COM ports, holding the encoder port, and raising Connect.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Interfaces.View
{
    public interface IConnectToLT3DLELaserView
    {
        List<string> AvailableComPorts { set; }
        string EncoderComPort { get; set; }
        event EventHandler Connect;
        void Initialize();

        bool ChangesAllowed { set; }
    }
}
