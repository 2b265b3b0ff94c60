#region Using directives

using System;

#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ECommand enumeration

    /// <summary>
    /// The code of every command supported by the device.
    /// </summary>
    public enum ECommand
    {
        /// <summary>
        /// Invalid command.
        /// </summary>
        Invalid,

        /// <summary>
        /// Defines the CyleNor GET command which checks the connectivity between client
        /// and the device.
        /// </summary>
        Ping,

        /// <summary>
        /// Defines the CyleNor GET command which takes the pin code.
        /// </summary>
        Pin,

        /// <summary>
        /// Defines the CyleNor command which sets the Puk code.
        /// The system has four modes set by a combination of parameters.
        /// </summary>
        Puk,

        /// <summary>
        /// Defines the CyleNor command which manages the shutdown of the device.
        /// </summary>
        PowerOff,

        /// <summary>
        /// Defines the CyleNor command which controls the laser pointer.
        /// </summary>
        LaserMode,

        /// <summary>
        /// Defines the CyleNor command which controls the level alignment function.
        /// You can read out the status while the process of aligning the level-function is running.
        /// After the process is finished, the process status is lost automatically!
        /// This commands is used also to cancel level function.
        /// </summary>
        LevelMode,

        /// <summary>
        /// Defines the CyleNor GET command which takes the Horizontal and Vertical Angle 
        /// based on the incidence of the theodolite.
        /// </summary>
        MeasureIncline,

        /// <summary>
        /// Defines the CyleNor GET command needs a defined compensator, in both or one 
        /// of the directions.
        /// </summary>
        MeasureAngle,

        /// <summary>
        /// Defines the CyleNor GET command needs a defined compensator in both directions. 
        /// A distance is not automatically measured and not included, a 
        /// distance is measured with the Electronic Measurement Devices.
        /// </summary>
        MeasurePolar,

        /// <summary>
        /// Defines the CyleNor command which uses a scan rate from -20 ... 0 ... 20.
        /// </summary>
        PositionVelocity,

        /// <summary>
        ///  Defines the CyleNor NET command.
        /// </summary>
        PositionDirection,

        /// <summary>
        /// Defines the CyleNor NET command which moves around to continue the activities
        /// based several parameters based on absolute position. If the value is not set, 
        /// in certain cases it can farther be shown as default by the system.
        /// </summary>
        PositionGo,

        /// <summary>
        /// Defines the CyleNor NET command which breaks the motor movements, 
        /// stopped after the break command is given. Break will immediately decelerate 
        /// and drives shall be powered up after stopping.
        /// </summary>
        PositionStop,

        /// <summary>
        /// Defines the CyleNor command which sets the axis in reference to an absolute position.
        /// </summary>
        PositionAbsolute,

        /// <summary>
        /// Defines the CyleNor command which uses an the move position of a relative parameter 
        /// between -99999998 "-goal" and 99999998 "+goal". 99999999 represents a full revolution 
        /// for all positions and measurements in gon, so not the compensator value, which is is var. 
        /// Revolution is 400g and divisible with tens and hundreds and thousands. Hz is 80360,40180,
        /// 20090, 10045 and V is 64320 per full circle.
        /// </summary>
        PositionRelative,

        /// <summary>
        /// Defines the CyleNor GET command.
        /// </summary>
        GetFace,

        /// <summary>
        /// Defines the CyleNor GET command.
        /// </summary>
        GetMotorStatus,

        /// <summary>
        /// Defines the CyleNor command which selects the image for inspection mode. 
        /// </summary>
        ImageMode,

        /// <summary>
        /// Defines the CyleNor command which controls the zoom level of the display image.
        /// </summary>
        ImageZoom,

        /// <summary>
        /// Defines the CyleNor command which sets or reduces brightness level of the image.
        /// </summary>
        ImageBrightness,

        /// <summary>
        /// Defines the CyleNor command which lets the image snap from camera video-out.
        /// </summary>
        ImageSnap,

        /// <summary>
        /// Defines the CyleNor command which gets values of the sent parameters by its numbers.
        /// </summary>
        GetValue,

        /// <summary>
        /// Defines the CyleNor command which sets the parameters with the values sent for the
        /// required parameter number.
        /// </summary>
        SetValue,

        /// <summary>
        /// Defines the CyleNor GET command which does the calibration for the range set on the device.
        /// The command which takes the response as "Finished" or "Failed".
        /// </summary>
        SaveUserCalibration,

        /// <summary>
        /// Defines the CyleNor command which saves the measured values in device 
        /// calibration range to the device.
        /// </summary>
        ResetUserCalibration,

        /// <summary>
        /// Defines the CyleNor GET command which gives the critical temperature.
        /// </summary>
        GetTemperature,

        /// <summary>
        /// Defines the CyleNor GET command which shows the battery voltage in percentage.
        /// </summary>
        GetBattery,
    }

/// <summary>
/// Type of all the data identifiers.
/// </summary>
enum EDataIdentifier
    {
        /// <summary>
        /// Invalid event identifier.
        /// </summary>
        Invalid,

        /// <summary>
        /// Sensors IP Address from DHCP 
        /// </summary> 
        IpAddr	= 1,

        /// <summary>
        /// TCP command port of the sensor. Is a fixed port for speed sake. 
        /// </summary> 
        TcpCmdPort	= 2,

        /// <summary>
        /// TCP event port of the sensor. Is a fixed port for speed sake. 
        /// </summary> 
        TcpEvtPort	= 3,

        /// <summary>
        /// UDP command port of the sensor. Is a fixed port for speed sake.
        /// </summary> 
        UdpCmdPort	= 4,

        /// <summary>
        /// The ip address selected by DHCP and bound to the sensor role over WLAN.
        /// </summary> 
        SetIp	= 5,

        /// <summary>
        /// Usage hours for horizontal motor.
        /// </summary> 
        HTime	= 8,

        /// <summary>
        /// Usage hours for vertical motor.
        /// </summary> 
        RTime	= 9,

        /// <summary>
        /// Device defined equipent text 1.
        /// </summary> 
        Text1	= 10,

        /// <summary>
        /// Device defined equipent text 2. 
        /// </summary> 
        Text2	= 11,

        /// <summary>
        /// Serial number of device.
        ///  </summary> 
        SN  = 12,

        /// <summary>
        /// Device ID.
        /// </summary> 
        Device = 13,

        /// <summary>
        /// Soc assembly nr.
        /// </summary> 
        PcbNr = 14,

        /// <summary>
        /// Revision number of the device.
        /// </summary> 
        Rev = 15,

        /// <summary>
        /// Name of software instaled on device.
        /// </summary> 
        SwName = 16,

        /// <summary>
        /// Version of software instaled on device.
        /// </summary> 
        SwVers	= 17,

        /// <summary>
        /// Software released date.
        /// </summary> 
        PDate = 18,

        /// <summary>
        /// EquipmentNr.
        /// </summary> 
        Equipment = 19,

        /// <summary>
        /// Horizontal angle, with tilt axis and collimation correction applied (radians).
        /// </summary> 
        Hz = 21,

        /// <summary>
        /// Vertical angle with tilt axis and index correction applied (radians).
        /// </summary> 
        V = 22,

        /// <summary>
        /// Horizontal tilt angle bevore tilt correction applied (radians)
        /// </summary> 
        NiHz= 23,

        /// <summary>
        /// Vertical tilt angle before index cotrection applied (radians).
        /// </summary> 
        NiV = 24,

        /// <summary>
        /// Uncorrected horizontal angle. Before collimation is applied (radians).
        /// </summary> 
        HzRaw = 25,

        /// <summary>
        /// Uncorrected vertical angle. Before tilt and index are applied (radians).
        /// </summary> 
        VRaw = 26,

        /// <summary>
        /// Measured distance with set distance unit (meter).
        /// </summary> 
        Dist = 31,

        /// <summary>
        /// Current face (I/II).
        /// </summary> 
        Face	= 40,

        /// <summary>
        /// motorised rotation performed with or without automatic halt upon reach
        /// </summary> 
        MotWhile = 41,

        /// <summary>
        /// Choose mode about appears motor halt during three direction-in-limit movement
        /// of horizontal axle or vertical one.
        /// </summary> 
        AutoHalt = 42,

        /// <summary>
        /// GSI epcific unit. 0-4095 equals -40 to 215 degrees celsius. 1/20th degree/step.
        /// </summary> 
        HzTemp = 51,

        /// <summary>
        /// GSI epcific unit. 0-4095 equals -40 to 215 degrees celsius. 1/20th degree/step.
        /// </summary> 
        VTemp = 52,

        /// <summary>
        /// GSI epcific unit. 0-4095 equals -40 to 215 degrees celsius. 1/20th degree/step.
        /// </summary> 
        EdmTemp = 53,

        /// <summary>
        /// Battery voltage 0-100 percent relative to 7.4 V
        /// </summary> 
        BatV = 55,

        /// <summary>
        /// Battery state of charge 0-3 low-warn-critical.
        /// </summary> 
        BatS = 56,

        /// <summary>
        /// Illumination status
        /// </summary> 
        LedSe = 60,

        /// <summary>
        /// Illumination color
        /// </summary> 
        LedW = 61,

        /// <summary>
        /// Vertical tilt (in degrees)
        /// </summary> 
        IHz = 70,

        /// <summary>
        /// longitudinal tilt on line bubble (in degrees)
        /// </summary> 
        ILen = 71,

        /// <summary>
        /// Transversal tilt on cross bubble (in degrees)
        /// </summary> 
        ICross = 72,

        /// <summary>
        /// Compensator raw value on longitudinal axis (line)
        /// </summary> 
        ILRaw = 73,

        /// <summary>
        /// Compensator raw value on transversal axis (line)
        /// </summary> 
        ICRaw = 74,

        /// <summary>
        /// Compensator status
        /// </summary> 
        IState = 75,

        /// <summary>
        /// User boot loader(UBL) version
        /// </summary> 
        UblVers = 90,

        /// <summary>
        /// Global boot loader(UBL) version
        /// </summary> 
        UbootVers = 91,

        /// <summary>
        /// Linux kernel Version
        /// </summary> 
        KernelVers = 92,

        /// <summary>
        /// Firmware version of EDM.
        /// </summary> 
        EdmVersion = 93,

        /// <summary>
        /// WLAN card name used
        /// </summary> 
        WlanCard = 100,

        /// <summary>
        /// 802.11 band (“802.11bg” or “802.11a”).
        /// </summary> 
        WlanChn = 101,

        /// <summary>
        /// 802.11 channel used.
        /// </summary> 
        WlanChannel = 102,

        /// <summary>
        /// 802.11 frequency in MHz.
        /// </summary> 
        WlanFreq = 103,

        /// <summary>
        /// 802.11 hardware encoded ESSID
        /// </summary> 
        WlanEssid = 105,

        /// <summary>
        /// 802.11 channel to set, with the channel number appended to the ESSID.
        /// </summary>
        WlanChnPrE = 106,

        /// <summary>
        /// 802.11 channel to set, the ESSID left as it is.
        /// </summary>
        WlanChnNoPrE = 107,

        /// <summary>
        /// User boot loader(UBL) version.
        /// </summary> 
        UblVersion = 110,

        /// <summary>
        /// Global boot loader(UBL) version.
        /// </summary> 
        UbootVersion = 111,

        /// <summary>
        /// Linux kernel Version.
        /// </summary> 
        KernelVersion = 112,

        /// <summary>
        /// USB idle time of the sensor since beginning last read.
        /// </summary> 
        UsbKpIdle = 120,

        /// <summary>
        /// Interval of the keep alive transmission via USB interface.
        /// </summary> 
        UsbKpInt = 121,

        /// <summary>
        /// Counter of keep alive transmission since power up of the sensor for WLAN interface.
        /// </summary> 
        UsbKpCnt = 122,

        /// <summary>
        /// Lifetime of keep  alive via WLAN interface.
        /// </summary> 
        UsbKpAct = 123,

        /// <summary>
        /// WLAN idle time of the sensor since beginning last read.
        /// </summary> 
        WlanKpIdle = 124,

        /// <summary>
        /// Interval of the keep alive transmission via the WLAN interface.
        /// </summary> 
        WlanKpInt = 125,

        /// <summary>
        /// Counter of keep alive transmission since power up of the sensor for USB interface.
        /// </summary> 
        WlanKpCnt = 126,

        /// <summary>
        /// Lifetime of keep alive via the USB interface.
        /// </summary> 
        WlanKpAct = 127,

        /// <summary>
        /// 640x480 display image from the camera.
        /// </summary> 
        ImgLow = 200,

        /// <summary>
        ///  1600x1200 display image from the camera.
        /// </summary> 
        ImgNorm = 201,

        /// <summary>
        /// 3200x2400 display image from the camera.
        /// </summary> 
        ImgHigh = 202,

        /// <summary>
        /// Full sensor image from the camera.
        /// </summary> 
        ImgMega = 203,

        /// <summary>
        /// X Position of targeting laser.
        /// </summary> 
        XCh = 210,

        /// <summary>
        /// Y Position of targeting laser.
        /// </summary> 
        YCh = 211,

        /// <summary>
        /// X position of laser dot.
        /// </summary> 
        XSpot = 212,

        /// <summary>
        /// Y Position of laser dot.
        /// </summary> 
        YSpot = 213,

        /// <summary>
        /// X Position of image center.
        /// </summary> 
        XICenter = 215,

        /// <summary>
        /// Y Position of image center.
        /// </summary> 
        YICenter = 216,

        /// <summary>
        /// Motor horizontal axis stationary indicator
        /// </summary> 
        HzMotStat = 521,

        /// <summary>
        /// Motor vertical axis stationary indicator
        /// </summary> 
        VMotStat = 522,

        /// <summary>
        /// Motor horizontal axis relative break target
        /// </summary> 
        HzMotRc = 523,

        /// <summary>
        /// Motor vertical axis relative break target
        /// </summary> 
        VMotRc = 524,

        /// <summary>
        /// User entry for PUK.
        /// </summary> 
        Puk = 600,

        /// <summary>
        /// User entry for PIN.
        /// </summary> 
        Pin= 601,

        /// <summary>
        /// Pin required status indicator
        /// </summary> 
        PinState = 602,

        /// <summary>
        /// Vertical index Collimation
        /// </summary> 
        VIndTk = 1000,

        /// <summary>
        /// Cross bubble collimation
        /// </summary> 
        CollTk = 1001,

        /// <summary>
        /// Temperature for collimation reference 
        /// </summary> 
        RefT = 1002,

        /// <summary>
        /// Vertical index value
        /// </summary> 
        VInd = 1003,

        /// <summary>
        /// Range for current sensor
        /// </summary> 
        VRange = 1005,

        /// <summary>
        /// Factory parameter Level tube focus
        /// </summary> 
        Coll20 = 1006,

        /// <summary>
        /// Parameter horizontal misalignment (tilt axis error) in radians
        /// </summary> 
        TiltAxis = 1007,

        /// <summary>
        /// Parameter Hz axis collimation  in radians
        /// </summary> 
        HzOffset = 1008,

        /// <summary>
        /// Parameter size correction in ppm
        /// </summary> 
        PpmA = 1010,

        /// <summary>
        /// Parameter uniform correction in ppm
        /// </summary> 
        PpmU = 1011,

        /// <summary>
        /// Basic distance offset added to distance measurements after they have been corrected for ppm
        /// </summary> 
        AOffset = 1012,

        /// <summary>
        /// Parameter distance offset added to uncorrected measurements
        /// </summary> 
        DOffset = 1013,

        /// <summary>
        /// Prism constant
        /// </summary> 
        AddConst = 1014,

        /// <summary>
        /// Expert switch for inclination sensor
        /// </summary> 
        SwIncl = 1020,

        /// <summary>
        ///  Expert switch for temperature
        /// </summary> 
        SwTemp = 1021,

        /// <summary>
        ///  Expert switch for collimation
        /// </summary> 
        SwColl = 1022,

        /// <summary>
        ///  Expert switch for tilt axis correction
        /// </summary> 
        SwTiltAxis = 1023,

        /// <summary>
        ///  Expert switch for additional constants
        /// </summary> 
        SwOffset = 1024,

        /// <summary>
        /// User vertical index
        /// </summary> 
        UsrVInd = 1033,

        /// <summary>
        /// User cross bubble collimation
        /// </summary> 
        UsrColl = 1036,

        /// <summary>
        /// User horizontal misalignment (tilt axis)
        /// </summary> 
        UsrTiltAxis = 1037,

        /// <summary>
        /// Linear tilt model temperature cofficient for temperature drift
        /// </summary> 
        TiltLTempSlope = 2002,

        /// <summary>
        /// Quadratic tilt model temperature cofficient for temperature drift
        /// </summary> 
        TiltQTempSlope = 2004,

        /// <summary>
        /// Factory parameter for temperature reference point
        /// </summary> 
        TiltRefTemp = 2005,

        /// <summary>
        /// Tilt temperature compensatsion state (on/off)
        /// </summary> 
        TiltTempCompEnabled = 2006,

        /// <summary>
        /// tilt zero point of line bubble (tilts below thresh from circular 
        /// center in radians)
        /// </summary> 
        TiltXBubZero = 2007,

        /// <summary>
        ///  tilt zero point of cross bubble (tilts below thresh from circular 
        ///  center in radians)
        /// </summary> 
        TiltYBubZero = 2008,

        /// <summary>
        ///  tilt zero point of line bubble (tilts above thresh from circular 
        ///  center in radians)
        /// </summary> 
        TiltXBigZero = 2009,

        /// <summary>
        /// tilt zero point of cross bubble (tilts above thresh from circular 
        /// center in radians)
        /// </summary> 
        TiltYBigZero = 2010,

        /// <summary>
        /// Transition point between two state bubble
        /// </summary> 
        TiltHCenter = 2011,

        /// <summary>
        /// Activate transition point
        /// </summary> 
        TiltHCenterSet = 2012,

        /// <summary>
        /// Bubble exposure time
        /// </summary> 
        TiltBubExposure = 2013,
        
        /// <summary>
        /// Trigger for inclination plane hold (in mrad)
        /// </summary> 
        TiltPlaneThresh = 2014,

        /// <summary>
        /// Deprecated
        /// </summary> 
        TiltTNormal = 2016,

        /// <summary>
        /// Fast measuring rate for "surface measurement"
        /// </summary> 
        TiltTFast = 2017,
        
        /// <summary>
        /// <remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltQ00 = 2020,

        /// <summary>
        /// <remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltQ01 = 2021,

        /// <summary>
        /// <remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltQ02 = 2022,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltQ10 = 2023,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltQ11 = 2024,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltQ12 = 2025,

        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltQ20 = 2026,

        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltQ21 = 2027,

        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltQ22 = 2028,

        /// <summary>
        /// Measured light on x axis
        /// </summary> 
        TiltLightX = 2029,

        /// <summary>
        /// Measured light on y axis
        /// </summary> 
        TiltLightY = 2030,

        /// <summary>
        /// experimantal intensity model
        /// </summary> 
        TiltMu00 = 2031, 

        /// <summary>
        /// experimantal intensity model
        /// </summary> 
        TiltMu01 = 2032, 

        /// <summary>
        /// factory parameter density of buble glas
        /// </summary> 
        TiltRho = 2033,
        
        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK01 = 2054,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK02 = 2055,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK03 = 2056,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK04 = 2057,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK05 = 2058,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK06 = 2059,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK07 = 2060,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK08 = 2061,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK09 = 2062,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK10 = 2063,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK11 = 2064,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK12 = 2065,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK13 = 2066,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK14 = 2067,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK15 = 2068,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK16 = 2069,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK17 = 2070,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK18 = 2071,
        
        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK19 = 2072,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltK20 = 2073,

        /// <summary>
        /// parameters of fast inclination adjustment polynomial
        /// </summary> 
        TiltSkal = 2074,

        /// <summary>
        /// Blockage of big bubble devision
        /// </summary> 
        TiltBlockBigC = 2080,

        /// <summary>
        /// MBig bubble devision tolerance
        /// </summary> 
        TiltBigCTol = 2081,

        /// <summary>
        /// Camera exposure time lookup tolerance
        /// </summary> 
        TiltUpExposure = 2082,

        /// <summary>
        /// Distance between bubble borders
        /// </summary> 
        TiltBubSize20 = 2083,

        /// <summary>
        /// Actual  distance between bubble borders
        /// </summary> 
        TiltBubSIzeAct = 2084,

        /// <summary>
        /// Factory parameter experiments counter(reserved)
        /// </summary> 
        TiltNCal = 2085,

        /// <summary>
        /// Factory parameter insult counter (reserved)
        /// </summary> 
        TiltNDamage = 2086,

        /// <summary>
        /// Mirror counter
        /// </summary> 
        TiltRcCounter = 2087,

        /// <summary>
        /// Factory parameter blockade at start up
        /// </summary> 
        TiltBlockStart = 2088,

        /// <summary>
        ///<remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltFQ00 = 2089,

        /// <summary>
        /// <remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltFQ01 = 2090,

        /// <summary>
        /// <remarks>Parameters of line bubble model</remarks>
        /// </summary> 
        TiltFQ02 = 2091,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltFQ10 = 2092,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltFQ11 = 2093,

        /// <summary>
        /// <remarks>Parameters of cross bubble model</remarks>
        /// </summary> 
        TiltFQ12 = 2094,

        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltFQ20 = 2095,

        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltFQ21 = 2096,
        
        /// <summary>
        /// <remarks>Parameters of big bubble model</remarks>
        /// </summary> 
        TiltFQ22 = 2097,

        /// <summary>
        /// accepted difference between actual and old coll.
        /// </summary> 
        TiltSelfCalTol = 2098,

        /// <summary>
        /// max allowed coll. difference
        /// </summary> 
        TiltSelfCalMax = 2099,

        /// <summary>
        /// sensitivity mode
        /// </summary> 
        TiltSensitivityMode = 2100,
        
        /// <summary>
        /// camera gain in dB (2.9)
        /// </summary> 
        CamGain = 3000,

        /// <summary>
        /// camera exposure
        /// </summary> 
        CamExp = 3001,

        /// <summary>
        /// red channel light intensency (with CamGain factor accumulated)
        /// </summary> 
        CamRelR = 3002,

        /// <summary>
        /// green channel light intensency (with CamGain factor accumulated)
        /// </summary> 
        CamRelG1 = 3003,

        /// <summary>
        /// green channel light intensency (with CamGain factor accumulated)
        /// </summary> 
        CamRelG2 = 3004,

        /// <summary>
        /// blue channel light intensency (with CamGain factor accumulated)
        /// </summary> 
        CamRelB = 3005,

        /// <summary>
        /// Factory parameter laser position in x direction
        /// </summary> 
        CamLasXTk = 3006,

        /// <summary>
        /// Factory parameter laser position in y direction
        /// </summary> 
        CamLasYTk = 3007,

        /// <summary>
        /// Temperature Reference
        /// </summary> 
        CamRefTemp = 3008,
        
        /// <summary>
        /// Laser pos x
        /// </summary> 
        CamLasX = 3010,
        
        /// <summary>
        /// Laser pos y
        /// </summary> 
        CamLasY = 3011,

        /// <summary>
        /// user offset for laser position in x direction
        /// </summary> 
        UsrCamLasX = 3012,

        /// <summary>
        /// user offset for laser position in y direction
        /// </summary> 
        UsrCamLasY = 3013,


        /// <summary>
        /// Live level exposure
        /// </summary> 
        LevExp     = 3101,

        /// <summary>
        /// Live level region position
        /// </summary> 
        LevLibX    = 3110,

        /// <summary>
        /// Live level region position
        /// </summary> 
        LevLibY    = 3111,

        /// <summary>
        /// Live level region size
        /// </summary> 
        LevRoi     = 3112
    }

/// <summary>
/// Types of sensor events caused by the device.
/// These are different from the CyleNor event identifiers which describe the context
/// within the protocol.
/// </summary>
public enum EEvent
    {
        /// <summary>
        /// Sensor has stopped moving motors.
        /// </summary>
        MotorStopped,

        /// <summary>
        /// Remote control key has been pressed.
        /// </summary>
        RemoteControlKeyPressed,

        /// <summary>
        /// State of the sensors battery packages has changed.
        /// </summary>
        BatteryStateChanged,

        /// <summary>
        /// State of the sensors inclination plane has changed.
        /// </summary>
        InclinationPlaneChanged,
        
        /// <summary>
        /// Calibration state has changed.
        /// </summary>
        Calibration,

        /// <summary>
        /// Sensor has open slots for indication. These can be checked in individual events.
        /// </summary>
        SystemMessage,

        /// <summary>
        /// Wake-up mask of the waits on a sensor command reply: the reply is there, or a high
        /// priority command came in.
        /// </summary>
        AsyncSubsystemActionDone = 0x42,

        /// <summary>
        /// Wake-up mask of the waits on a PIN or PUK reply; the same as AsyncSubsystemActionDone.
        /// </summary>
        EvPin = AsyncSubsystemActionDone,
	}

    #endregion
}
