/*
 * Connection view with write-only COM port and socket lists, readable laser port, encoder port and
 * socket, a Connect event, and a changes-allowed switch.
 */
using System;
using System.Collections.Generic;

namespace Falcon.Core.Interfaces.View
{
    public interface IConnectToLT3DLaserView
    {
        List<string> AvailableComPorts { set; }
        string LaserComPort { get; set; }
        string EncoderComPort { get; set; }
        event EventHandler Connect;
        void Initialize();

        bool ChangesAllowed { set; }

        List<AvailableSocket> AvailableSockets { set; }

        string Socket { get; set; }
    }
}
