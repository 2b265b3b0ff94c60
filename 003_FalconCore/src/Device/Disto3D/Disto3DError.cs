namespace Falcon.Core.Device.Disto3D
{
    /// <summary>
    /// Explicit hex values, with their decimal form in the trailing comments (e.g. 0x7F is 127).
    /// Members are not in numeric order. Casting an unlisted code yields an unnamed enum value
    /// rather than an exception.
    /// </summary>
    public enum Disto3DError
    {
        /// <summary>
        /// 0x64
        /// </summary>
        InstrumentBusy = 0x64,     //100
        /// <summary>
        /// 0x7F
        /// </summary>
        InvalidCommand = 0x7F,     //127
        /// <summary>
        /// 0x70
        /// </summary>
        BatteryLow = 0x70,   //112
        /// <summary>
        /// 0x75
        /// </summary>
        InitializationError = 0x75,    //117
        /// <summary>
        /// 0x77
        /// </summary>
        TemperatureOutOfFange = 0x77,   //119
        /// <summary>
        /// 0x81
        /// </summary>
        EDMError = 0x81,  //129
        /// <summary>
        /// 0x90
        /// </summary>
        VOrHzCollimationError = 0x90,   //144
        /// <summary>
        /// 0x96
        /// </summary>
        AngleError = 0x96,   //150
        /// <summary>
        /// 0x9E
        /// </summary>
        OneOfTheInstrumentsSensorCorrectionsCouldNotBeAssigned = 0x9E,    //158
        /// <summary>
        /// 0xB6
        /// </summary>
        TelescopePositionOutOfRange = 0xB6,   //182
        /// <summary>
        /// 0xBE
        /// </summary>
        GeneralMotorizationError = 0xBE,    //190
        /// <summary>
        /// 0xBF
        /// </summary>
        DataError = 0xBF,   //191
        /// <summary>
        /// 0xC2
        /// </summary>
        GeneralError = 0xC2    //194
    }
}
