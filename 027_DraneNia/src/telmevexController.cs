/*
 * Wraps the native RobotUsbWrapper.dll pen driver behind one lazily created controller and turns
 * its raw reports into .NET events. The driver calls the static recv_data callback, which copies
 * each report into a ROBOT_REPORT, queues it under lockThis and signals mEvent. The worker thread
 * started by the constructor drains the queue and routes each report by m_deviveType to the
 * dongle, P1 or default parser, which raise the matching event or delegate. _ConnectInitialize
 * registers the callback and sets the type before reports flow; _ConnectDispose stops the worker,
 * releases the driver and drops the singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace DraneNia
{
    /// <summary>
    /// Reachable only through GetInstance, because the constructor has no access modifier and so is
    /// private. The remaining public methods forward settings, path conversion and recognition
    /// calls to the driver, mostly unchanged.
    /// </summary>
    public class telmevexController
    {

        /// <summary>
        /// Signature for m_dataDelgate. bIndex is the report's reserved byte on the mass-data path
        /// and 0 on single-pen packets. It is followed by pen status, coordinates and pressure.
        /// </summary>
        public delegate void returnPointData(byte bIndex, byte bPenStatus, short bx, short by, Int16 bPress);
        public delegate void BigDataReport(byte bIndex, byte bPenStatus, Int16 bx, Int16 by, Int16 bPress);
        /// <summary>
        /// Signature the driver calls for every report. recv_data reads a fixed 62 bytes from
        /// byteArray and does not read nValue or pValue.
        /// </summary>
        public delegate void DataCallBack(IntPtr byteArray, Int32 nValue, IntPtr pValue);

        public delegate void DataCallBackEx(byte[] byteArray, Int32 nValue, IntPtr pValue);
        public delegate void GateWayDeviceStatus(GATEWAY_STATUS gwS);
        public delegate void NodeDeviceStatus(NODE_STATUS ns);
        public delegate void OnLineStatus(int nIndex, bool bOnLine);
        public delegate void ExitVotePattern(string strValue);
        public delegate void GatewayError(NEBULA_ERROR errorCode);
        public delegate void SetDeviveNetNum(bool bres , byte bCustomNum, byte bClassNum, byte bDeviceNum);
        public delegate void FirmWare(byte bValue);
        public delegate void RawResult(byte bValue);
        public delegate void GatewayReboot(byte bValue);
        public delegate void GatewayVersion(string strVersion, byte bCustomNum, byte bClassNum, byte bDeviceNum, string strMac);
        public delegate void DeviceChange(bool bStatus, UInt16 uPid);
        public delegate void NodeDeviceMode( byte bValue);
        public delegate void KeyPress(eKeyPress Value);
        public delegate void ShowPage(byte deviceIndex, int pageNumber, int noteNumber);
        public delegate void ExitVote(byte[] status);
        public delegate void multiVoteResult(multi_vote_result result);
        public delegate void voteAnswerResult(byte deviceIndex, byte result);
        public delegate void subDeviceMac(int nIndex, string strMac);
        public delegate void searchMode(int modeType);
        public delegate void switchMode(int modeType);
        public delegate void dongleStatus(eDongleStatus status);
        public delegate void dongleVersion(st_version version);
        public delegate void dongleSanResult(st_ble_device slaveInfo);
        public delegate void dongleDataPacket(PEN_INFO data);
        public delegate void dongleOptimizeDataPacket(byte status, UInt16 x, UInt16 y, float penWidthF);
        public delegate void slaveStatus(node_status status);
        public delegate void slaveVersion(st_version version);
        public delegate void slaveError(eSlaveError errorCode);
        public delegate void enterAdjustMode();
        public delegate void adjustResult(eAdujstResult result);
        public delegate void getOfflineNoteData(byte noteCount);
        /// <summary>
        /// The header is passed by ref from a local copy parsed out of the payload, so anything a
        /// handler writes into it is discarded once the parser returns.
        /// </summary>
        public delegate void startSyncNoteData(byte noteCount, ref note_header_info noteHeaderInfo);
        public delegate void startSyncNoteData_kz(byte noteCount, ref ST_KZ_NOTE_HEADER_INFO noteHeaderInfo);
        public delegate void syncNoteData(byte bPenStatus, Int16 sx, Int16 sy, Int16 sPress);
        public delegate void endSyncNoteData();
        public delegate void returnP1PointData( byte bPenStatus, Int16 sx, Int16 sy, Int16 sPress);       
        public delegate void returnP1OptimizePointData( byte bPenStatus, UInt16 sx, UInt16 sy, float penWidthF);
        public delegate void returnOptimizePointData(byte bPenStatus, UInt16 bx, UInt16 by, float fPenWidthF);
        /// <summary>
        /// Registered through setOnResultCallback together with a GCHandle of this controller as
        /// context. The string is marshalled from a native ANSI char pointer.
        /// </summary>
        public delegate void ResultCallback_t([In] int i,[MarshalAs(UnmanagedType.LPStr)]string s, IntPtr IntPtr);
        public delegate void setName(Int32 result);
        /// <summary>
        /// Every argument is marked In, so the marshaller copies values into managed code only and
        /// never back.
        /// </summary>
        public delegate void PacketCallback([In] float f1, [In] float f2, [In] Int32 i1, [In] float f3, [In] Int32 i2, [In] IntPtr IntPtr);
        public delegate void PageSensorCallback(ST_PAGE_SENSOR pageSensor);

        /// <summary>
        /// Producer is recv_data and consumer is handleData. It is static because the driver
        /// callback is static and has no instance to reach. Every access to it is made inside lock
        /// (lockThis).
        /// </summary>
        static Queue<ROBOT_REPORT> qData = new Queue<ROBOT_REPORT>();
        static object lockThis = new object();
        /// <summary>
        /// Auto-reset: several Set calls made before the worker wakes collapse into one wake-up.
        /// This is why handleData drains the whole queue on each wake rather than taking one
        /// report.
        /// </summary>
        static AutoResetEvent mEvent = new AutoResetEvent(false);
        /// <summary>
        /// Loop flag for the worker. _ConnectDispose clears it and then sets mEvent, so the blocked
        /// WaitOne returns and the worker sees the change.
        /// </summary>
        Boolean m_bRuning = true;


        private Thread m_handleDataThread = null; //数据解析线程
        private DataCallBack m_ps = null;
        /// <summary>
        /// Holds the delegate handed to setOnResultCallback so that a managed reference keeps it
        /// alive while the driver may still call it.
        /// </summary>
        private ResultCallback_t m_resultCallback = null;
        /// <summary>
        /// Normal GCHandle to this controller. Its IntPtr form gives native code a stable context
        /// value that does not move with the garbage collector.
        /// </summary>
        private GCHandle gchandld;
        private IntPtr iPtrThis_ = IntPtr.Zero;
        /// <summary>
        /// Last online byte seen for each slot. ROBOT_ONLINE_STATUS compares against it so that
        /// only changed slots raise an event. It starts all zero.
        /// </summary>
        private byte[] m_deviceStatus = new byte[60];
        /// <summary>
        /// Receives plain pen points: ROBOT_MASS_DATA and ROBOT_ORIGINAL_PACKET on the default
        /// path, and non-optimized P1 points when no P1 event handler takes them. It is set
        /// directly or through initDeletgate.
        /// </summary>
        public returnPointData m_dataDelgate = null; //数据回调
        private bool m_bVoteMulit = false;
        /// <summary>
        /// Picks the payload layout in handleP1Data: PEN_INFOF with a float pen width when true,
        /// PEN_INFO with pressure when false. Only setTrailsIsOptimize changes it, together with
        /// the driver's own flag.
        /// </summary>
        private bool m_bTrailsOptimize =false;
        /// <summary>
        /// Selects the parser in handleData. It starts as Error, which routes to handleNebulaData
        /// until _ConnectInitialize or Device_Type stores a real type.
        /// </summary>
        public eDeviceType m_deviveType = eDeviceType.Error;

        /// <summary>
        /// The events below are raised from the worker thread inside handleData, not from the
        /// subscriber's thread, so handlers that touch UI objects have to switch threads
        /// themselves.
        /// </summary>
        public event GateWayDeviceStatus gateWayStatusEvt;
        public event NodeDeviceStatus nodeStatusEvt;
        public event OnLineStatus onlineStatusEvt;
        public event ExitVotePattern exitVotePatternEvt;
        public event GatewayError gatewayErrorEvt;
        public event SetDeviveNetNum setDeviceNetNumEvt;
        public event FirmWare firWareEvt;
        public event  RawResult rawResultEvt;
        public event GatewayReboot gatewayRebootEvt;
        public event GatewayVersion gatewatVersionEvt;
        public event DeviceChange deviceChangeEvt;
        public event NodeDeviceMode nodeDeviceModeEvt;
        public event KeyPress keyPressEvt;
        public event ShowPage showPageEvt;
        public event ExitVote exitVoteEvt;
        public event multiVoteResult multiVoteResultEvt;
        public event voteAnswerResult voteAnswerResultEvt;
        public event subDeviceMac subDeviceMacEvt;
        public event searchMode searchModeEvt;

        public event switchMode switchModeEvt;
        public event dongleStatus dongleStatusEvt;
        public event dongleVersion dongleVersionEvt;
        public event dongleSanResult dongleScanResultEvt;
        public event dongleDataPacket dongleDataPacketEvt;
        public event dongleOptimizeDataPacket dongleDataOptimizePacketEvt;
        public event slaveStatus slaveStatusEvt;
        public event slaveVersion slaveVersionEvt;
        public event slaveError slaveErrorEvt;
        public event enterAdjustMode enterAdjustModeEvt;
        public event adjustResult adjustResultEvt;

        public event getOfflineNoteData getOfflineNoteDataEvt;
        public event startSyncNoteData startSyncNoteDataEvt;
        public event startSyncNoteData_kz startSyncNoteData_kzEvt;
        public event syncNoteData syncNoteDataEvt;
        public event endSyncNoteData endSyncNoteDataEvt;

        public event returnP1PointData returnP1PointDataEvt;
        public event returnP1OptimizePointData returnP1OptimizePointDataEvt;
        public event returnOptimizePointData returnOptimizePointDataEvt;
        /// <summary>
        /// The parsers never raise this event. SetOnResultCallback hands whatever delegate it holds
        /// at that moment to the driver.
        /// </summary>
        public event ResultCallback_t resultCallback_tEvt=null;

        /// <summary>
        /// Raised only by handleNebulaData, for ROBOT_PAGE_SENSOR reports whose payload is at least
        /// as long as ST_PAGE_SENSOR.
        /// </summary>
        public event PageSensorCallback PageSensorCallback_Evt;
        //构造函数
        telmevexController()
        {
            // The worker starts as soon as GetInstance builds the controller, before any driver
            // call. It then blocks on mEvent until recv_data queues a report.
            if (m_handleDataThread == null)
            {                
                m_bRuning = true;
                m_handleDataThread = new Thread(handleData);
                m_handleDataThread.Start();
            }
        }

        /// <summary>
        /// Worker loop. It sleeps on mEvent, moves every queued report into a local queue under the
        /// lock, and then parses them outside the lock. This lets recv_data keep enqueuing while
        /// subscribers run.
        /// </summary>
        private void handleData()
        {
            while (m_bRuning)
            {
                mEvent.WaitOne();

                // Checked again after waking, because _ConnectDispose sets mEvent only to break
                // the wait. Reports still pending at that point are discarded rather than
                // dispatched.
                if (!m_bRuning)
                {
                    lock (lockThis)
                    {
                        qData.Clear();
                    }
                    return;
                }

                // A fresh local queue on each wake keeps the lock held only for the transfer and
                // not while the event handlers run.
                Queue<ROBOT_REPORT> qDataTemp = new Queue<ROBOT_REPORT>();

                lock (lockThis)
                {
                    //将队列中数据转移出来
                    while (qData.Count > 0)
                    {
                        qDataTemp.Enqueue(qData.Dequeue());
                    }
                }

                while (qDataTemp.Count > 0)
                {
                    // The device type is read once per report. Changing Device_Type while reports
                    // are pending switches the parser for the reports that remain.
                    ROBOT_REPORT result = qDataTemp.Dequeue();
                    // Dongle goes to handleDongleData, TelmeVex_P1 and T7E_TS go to handleP1Data,
                    // and every other value, Error included, goes to handleNebulaData.
                    if (m_deviveType == eDeviceType.Dongle)
                    {
                        handleDongleData(ref result);
                    }
                    else if (m_deviveType == eDeviceType.TelmeVex_P1 || m_deviveType == eDeviceType.T7E_TS)
                    {
                        handleP1Data(ref result);
                    }
                    else
                    {
                        handleNebulaData(ref result);
                    }
                }
            }
        }

        /// <summary>
        /// Parses reports from P1-type devices. Device-change reports are recognised by cmd_id. Any
        /// other cmd_id is treated as a pen packet whose layout depends on m_bTrailsOptimize.
        /// </summary>
        private void handleP1Data(ref ROBOT_REPORT report)
        {
            if (report.cmd_id == (Byte)ROBOT_NEBULA_TYPE.ROBOT_DEVICE_CHANGE)
            {
               
                if (deviceChangeEvt == null)
                    return;
                // A reserved byte of 0 gives status true; any other value gives false.
                bool bStatus = (report.reserved == 0) ? true: false;
                // Product id is read from payload bytes 0 and 1 in the machine's byte order. On
                // little-endian hardware, bytes 0x34 and 0x12 give 0x1234.
                UInt16 uPid = BitConverter.ToUInt16(report.payload,0);
                deviceChangeEvt(bStatus, uPid);
                return;
            }

            if (m_bTrailsOptimize == true)
            {                
                // ByteToStruct returns null when the payload is shorter than PEN_INFOF, and the
                // packet is then dropped without any event.
                Object objResult = ByteToStruct(report.payload, typeof(PEN_INFOF));
                if (objResult == null)
                    return;
                PEN_INFOF results = (PEN_INFOF)objResult;               
                
                // Only TelmeVex_P1 uses the P1 events. T7E_TS, or a P1 with no P1 subscriber, falls
                // through to the generic events.
                if (m_deviveType == eDeviceType.TelmeVex_P1 && returnP1OptimizePointDataEvt != null)
                {
                    returnP1OptimizePointDataEvt(results.nStatus, results.nX, results.nY, results.fPenWidth);
                    return;
                }
                else if (returnOptimizePointDataEvt != null)
                {
                    // When neither optimized event has a handler, the point is dropped.
                    // m_dataDelgate is not used on this branch.
                    returnOptimizePointDataEvt(results.nStatus, results.nX, results.nY, results.fPenWidth);
                }
                
            }
            else
            {
                // Non-optimized layout, which carries pressure instead of a float width.
                Object objResult = ByteToStruct(report.payload, typeof(PEN_INFO));
                if (objResult == null)
                    return;
                PEN_INFO results = (PEN_INFO)objResult;               
                if (m_deviveType == eDeviceType.TelmeVex_P1 && returnP1PointDataEvt != null)
                {
                    returnP1PointDataEvt(results.nStatus, results.nX, results.nY, results.nPress);
                    return;
                }
                else if(m_dataDelgate!= null)
                {
                    // The index is fixed at 0 here, whereas the ROBOT_MASS_DATA case passes the
                    // report's reserved byte.
                    m_dataDelgate(0, results.nStatus, results.nX, results.nY, results.nPress);
                }
            }
        }

        /// <summary>
        /// Parser for every device type not routed to the dongle or P1 parsers. It switches on
        /// cmd_id and converts the payload per command. Where a case checks ByteToStruct for null,
        /// a payload too short for the struct drops the report. Unknown ids fall to default and are
        /// ignored.
        /// </summary>
        private void handleNebulaData(ref ROBOT_REPORT the_result)
        {
            switch (the_result.cmd_id)
	        {
		         case (Byte)ROBOT_NEBULA_TYPE.ROBOT_GATEWAY_STATUS:
                 {
                     // Gateway status is read through the node_status layout. Only its
                     // device_status byte is used, cast to GATEWAY_STATUS.
                     Object objResult = ByteToStruct(the_result.payload, typeof(node_status));
                     if (objResult == null)
                         break;
                     node_status results = (node_status)objResult;
                     if (gateWayStatusEvt != null)
                     {
                         gateWayStatusEvt((GATEWAY_STATUS)results.device_status);
                     }
                 }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_NODE_STATUS:
                  {
                     Object objResult = ByteToStruct(the_result.payload, typeof(node_status));
                     if (objResult == null)
                     {
                         break;
                     }  
                     node_status results = (node_status)objResult;

                     if (nodeStatusEvt != null)
                     {
                         nodeStatusEvt((NODE_STATUS)results.device_status);

                         // getOfflineNoteDataEvt, carrying the note_num count, is nested inside
                         // the nodeStatusEvt check. It is raised only when a node status handler
                         // is also subscribed.
                         if(getOfflineNoteDataEvt != null)
                         {
                             getOfflineNoteDataEvt(results.note_num);
                         }
                     }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_ONLINE_STATUS:
                  {
                     // Only changed bytes raise the event. With m_deviceStatus all zero, a payload
                     // whose byte 3 is 1 raises (3, true) once. Repeating that payload raises
                     // nothing, and byte 3 later returning to 0 raises (3, false). The cache is
                     // updated only while a handler is subscribed.
                     if (onlineStatusEvt != null)
                     {
                         bool bstatus = true;
                         for (int j = 0; j < the_result.payload.Length; j++)
                         {
                             byte n = the_result.payload[j];
                             if (n != m_deviceStatus[j])
                             {
                                 m_deviceStatus[j] = n;
                                 // Any nonzero byte counts as online, so values 1 and 5 both give
                                 // true.
                                 bstatus = (n == 0) ? false : true ;
                                 onlineStatusEvt(j, bstatus);
                             }
                         }
                     }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_EXIT_VOTE:
                  {
                     if (exitVoteEvt != null)
                     {
                         // The report's payload array itself is handed to subscribers, with no
                         // copy taken.
                         exitVoteEvt(the_result.payload);
                     }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_MASS_DATA:
                  {
                      if (m_dataDelgate != null)
                      {
                          Object objResult = ByteToStruct(the_result.payload, typeof(PEN_INFO));
                          if (objResult == null)
                              return;
                          PEN_INFO results = (PEN_INFO)objResult;
                          if (m_dataDelgate != null)
                          {
                              // Mass data carries the pen index in the reserved byte, which is
                              // passed through as bIndex.
                              m_dataDelgate(the_result.reserved, results.nStatus, results.nX, results.nY, results.nPress);
                          } 
                      }
                  }
                  break;


                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_GATEWAY_ERROR:
                  {
                     if (gatewayErrorEvt != null)
                     {
                         // Only the first payload byte is used, cast to NEBULA_ERROR.
                         byte errorCode = the_result.payload[0];
                         gatewayErrorEvt((NEBULA_ERROR)errorCode);
                     }
                  }
                  break;
                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SET_DEVICE_NUM:
                  {
                     if (setDeviceNetNumEvt != null )
                     {
                         // A payload[0] of 0 means success, and bytes 1 to 3 carry the custom,
                         // class and device numbers. Any other value reports failure with all
                         // three numbers set to 0.
                         if(the_result.payload[0] == 0)
                             setDeviceNetNumEvt(true, the_result.payload[1], the_result.payload[2], the_result.payload[3]);
                         else
                             setDeviceNetNumEvt(false, 0, 0,0);
                     }
                  }
                  break;
                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_FIRMWARE_DATA:
                  {
                     if (firWareEvt != null)
                     {
                         firWareEvt(the_result.payload[0]);
                     }
                  }
                  break;

                  case  (Byte)ROBOT_NEBULA_TYPE.ROBOT_RAW_RESULT:
                  {
                      if (rawResultEvt != null)
                      {
                          rawResultEvt(the_result.payload[0]);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_GATEWAY_REBOOT:
                  {
                      if (gatewayRebootEvt != null)
                      {
                          gatewayRebootEvt( the_result.payload[0]);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_GATEWAY_VERSION:
                  {
                     if (gatewatVersionEvt != null)
                     {
                         // The payload must hold a whole ST_DEVICE_INFO; a shorter one leaves the
                         // method without raising the event.
                         Object objResult = ByteToStruct(the_result.payload, typeof(ST_DEVICE_INFO));
                         if (objResult == null)
                             return;
                         ST_DEVICE_INFO results = (ST_DEVICE_INFO)objResult;
                         String strmac = GetMac(results.mac);
                         byte value4 = results.version.version4;
                         byte value3 = results.version.version3;
                         byte value2 = results.version.version2;
                         byte value1 = results.version.version;
                         string strVersion = value4.ToString() + "." + value3.ToString() + "." + value2.ToString() + "." + value1.ToString();
                         gatewatVersionEvt(strVersion, results.custom_num, results.class_num, results.device_num, strmac);
                     }
                  }
                  break;


                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_DEVICE_CHANGE:
                  {
                     if(deviceChangeEvt != null)
                     {
                         // Same mapping as in handleP1Data: reserved 0 means true, and the product
                         // id is taken from payload bytes 0 and 1.
                         bool bStatus = (the_result.reserved == 0) ? true : false;
                         UInt16 uPid = BitConverter.ToUInt16(the_result.payload,0);
                         deviceChangeEvt(bStatus, uPid);
                     }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_NODE_MODE:
                  {
                      if (nodeDeviceModeEvt != null)
                      {
                          nodeDeviceModeEvt(the_result.payload[0]);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_KEY_PRESS:
                  {
                      if (keyPressEvt != null)
                      {
                          // A single byte is cast straight to eKeyPress, so its value must match
                          // the enum's numbering.
                          keyPressEvt((eKeyPress)the_result.payload[0]);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SHOW_PAGE:
                  {
                      if (showPageEvt != null)
                      {
                          //payload[2]为高8位，左移8位后与低8位payload[1]按位或组成int
                          int noteNumber = (the_result.payload[2] << 8) | the_result.payload[1];
                          // reserved is passed as the device index and payload[0] as the page
                          // number. With payload[1] 0x34 and payload[2] 0x12, noteNumber is 0x1234
                          // (4660).
                          showPageEvt(the_result.reserved, the_result.payload[0], noteNumber);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET:
                  {
                      if (m_dataDelgate != null)
                      {
                          Object objResult = ByteToStruct(the_result.payload, typeof(PEN_INFO));
                          if (objResult == null)
                              return;
                          PEN_INFO results = (PEN_INFO)objResult;
                          // Same point delegate as mass data, but with the index fixed at 0.
                          m_dataDelgate(0, results.nStatus, results.nX, results.nY, results.nPress);
                      }
                  }
                  break;          

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_OPTIMIZE_PACKET:
                  {
                      if (returnOptimizePointDataEvt != null)
                      {
                          // On this path, optimized packets go only to returnOptimizePointDataEvt
                          // regardless of m_bTrailsOptimize, which only handleP1Data reads.
                          Object objResult = ByteToStruct(the_result.payload, typeof(PEN_INFOF));
                          if (objResult == null)
                             return;
                          PEN_INFOF results = (PEN_INFOF)objResult;
                          returnOptimizePointDataEvt(results.nStatus, results.nX, results.nY, results.fPenWidth);
                      }
                  }
                  break;


                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_EXIT_VOTE_MULIT:
                  {
                      if (multiVoteResultEvt != null)
                      {
                          Object objResult = ByteToStruct(the_result.payload, typeof(multi_vote_result));
                          if (objResult == null)
                              return;
                          multi_vote_result results = (multi_vote_result)objResult;
                          // The whole parsed struct is passed to subscribers, not separate fields.
                          multiVoteResultEvt(results);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_VOTE_ANSWER:
                  {
                      if (voteAnswerResultEvt != null)
                      {
                          // payload[0] is passed as the device index and payload[1] as the result,
                          // both unchanged.
                          voteAnswerResultEvt(the_result.payload[0], the_result.payload[1]);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_BEGIN:
                  { 
                      if(startSyncNoteDataEvt != null)
                      {
                          // reserved carries the note count. For T9W_B_KZ the payload is parsed as
                          // ST_KZ_NOTE_HEADER_INFO and raised on the _kz event; for every other
                          // type it is parsed as note_header_info. Both branches sit inside the
                          // startSyncNoteDataEvt check, so the _kz event also needs that handler
                          // subscribed.
                          Byte temp = the_result.reserved;
                          if(m_deviveType == eDeviceType.T9W_B_KZ)
                          {
                              ST_KZ_NOTE_HEADER_INFO noteHeaderInfo_KZ = (ST_KZ_NOTE_HEADER_INFO)ByteToStruct(the_result.payload, typeof(ST_KZ_NOTE_HEADER_INFO));
                              if (startSyncNoteData_kzEvt != null)
                                  startSyncNoteData_kzEvt(temp, ref noteHeaderInfo_KZ);
                          }
                          else
                          {
                              note_header_info noteHeaderInfo = (note_header_info)ByteToStruct(the_result.payload, typeof(note_header_info));
                              startSyncNoteDataEvt(temp, ref noteHeaderInfo);
                          }
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_END:
                  {
                      if(endSyncNoteDataEvt != null)
                      {
                          endSyncNoteDataEvt();
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_PACKET:
                  {               
                      // Synced note points go to syncNoteDataEvt and not to m_dataDelgate, so
                      // synced and live strokes arrive on separate channels.
                      Object objResult = ByteToStruct(the_result.payload, typeof(PEN_INFO));
                      if (objResult == null)
                          return;
                      if(syncNoteDataEvt != null)
                      {
                          PEN_INFO results = (PEN_INFO)objResult;
                          syncNoteDataEvt(results.nStatus, results.nX, results.nY, results.nPress);
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_MASS_MAC:
                  {
                      if(subDeviceMacEvt != null)
                      {
                          // Uses the first six payload bytes as uppercase hex with no separator,
                          // so bytes 0xAB and 0x01 start the string "AB01". reserved is the
                          // sub-device index. GetMac, used for the gateway, gives lowercase
                          // instead.
                          string strMac = string.Empty;
                          StringBuilder tempMac = new StringBuilder();
                          //mac
                          for (int nMac = 0; nMac < 6; ++nMac)
                          {
                              tempMac.Append(the_result.payload[nMac].ToString("X2"));
                          }
                          strMac = tempMac.ToString();
                          subDeviceMacEvt(the_result.reserved, strMac);
                      }
                  }
                  break;
                  
                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SEARCH_MODE:
                  {
                      if (searchModeEvt != null)
                      {
                        // The mode byte is widened to int unchanged, so 0 to 255 pass through as
                        // is.
                        searchModeEvt(System.Convert.ToInt32(the_result.payload[0]));
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SWITCH_MODE:
                  {
                      if (switchModeEvt != null)
                      {
                          switchModeEvt(System.Convert.ToInt32(the_result.payload[0]));
                      }
                  }
                  break;

                  case (Byte)ROBOT_NEBULA_TYPE.ROBOT_PAGE_SENSOR:
                  {
                      if (PageSensorCallback_Evt != null)
                      {
                          Object objResult = ByteToStruct(the_result.payload, typeof(ST_PAGE_SENSOR));
                          if (objResult != null)
                          {
                              ST_PAGE_SENSOR results = (ST_PAGE_SENSOR)objResult;                             
                              PageSensorCallback_Evt(results);
                          }
                      }
                  }
            		break;
		            default :
			        break;
	  
           }


       }




        /// <summary>
        /// Parser for dongle reports. It shares cmd_ids with handleNebulaData but unpacks some of
        /// them differently, such as SHOW_PAGE and SYNC_TRANS_BEGIN.
        /// </summary>
        private void handleDongleData(ref ROBOT_REPORT report)
        {                

            switch (report.cmd_id)
            {           

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_DONGLE_STATUS:
                {                    
                    // payload[0] is the status and payload[1] the command type. NOTIFY passes the
                    // status through. NOTIFY_REBOOT ignores it and reports BLE_DFU_START. Any
                    // other command type raises nothing.
                    Byte device_status = report.payload[0];
                    Byte command_type = report.payload[1];
                    if (command_type == (Byte)eDongleStatusCmdType.NOTIFY)
                    {
                        if (dongleStatusEvt != null)
                            dongleStatusEvt((eDongleStatus)device_status);
                    }
                    else if (command_type == (Byte)eDongleStatusCmdType.NOTIFY_REBOOT)
                    {
                        if(dongleStatusEvt != null)
                        dongleStatusEvt(eDongleStatus.BLE_DFU_START);
                    }
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_DONGLE_VERSION:
                {
                    Object objResult = ByteToStruct(report.payload, typeof(st_version));
                    if (dongleVersionEvt != null)
                        dongleVersionEvt((st_version)objResult); 
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_DONGLE_SCAN_RES:
                {
                    st_ble_device slaveInfo = (st_ble_device)ByteToStruct(report.payload, typeof(st_ble_device));
                    if (dongleScanResultEvt != null)
                        dongleScanResultEvt(slaveInfo);
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_ORIGINAL_PACKET: 
                {
                    Object objResult = ByteToStruct(report.payload, typeof(PEN_INFO));
                    if(dongleDataPacketEvt != null)
                    {
                        PEN_INFO origin_packet = (PEN_INFO)objResult;
                        // Each original packet is also written to the console before the event is
                        // raised.
                        Console.WriteLine("recv dongle origin packet x = {0} y = {1} press = {2}", origin_packet.nX, origin_packet.nY, origin_packet.nPress);
                        dongleDataPacketEvt(origin_packet);
                    }
                }
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_OPTIMIZE_PACKET:
                {
                    if (dongleDataOptimizePacketEvt != null)
                    {
                        // Here the parse happens only when a handler exists, and a short payload
                        // drops the packet.
                        Object objResult = ByteToStruct(report.payload, typeof(PEN_INFOF));
                        if (objResult == null)
                            return;
                        PEN_INFOF origin_packet = (PEN_INFOF)objResult;
                        dongleDataOptimizePacketEvt(origin_packet.nStatus, origin_packet.nX, origin_packet.nY, origin_packet.fPenWidth);
                    }
                }
                break;
                
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SLAVE_STATUS:
                {
                    Object objResult = ByteToStruct(report.payload, typeof(node_status));
                    if(slaveStatusEvt!= null)
                        slaveStatusEvt((node_status)objResult);
                }
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_BEGIN:
                {
                    if (startSyncNoteDataEvt != null)
                    {
                        Byte temp = report.reserved;
                        // Unlike the default parser, there is no T9W_B_KZ branch here; the header
                        // is always parsed as note_header_info.
                        note_header_info noteHeaderInfo = (note_header_info)ByteToStruct(report.payload, typeof(note_header_info));
                        startSyncNoteDataEvt(temp, ref noteHeaderInfo);
                    }
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_TRANS_END:
                {
                    if (endSyncNoteDataEvt != null)
                    {
                        endSyncNoteDataEvt();
                    }
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SYNC_PACKET:
                {               
                    Object objResult = ByteToStruct(report.payload, typeof(PEN_INFO));

                    if (objResult == null)
                        return;
                    if(syncNoteDataEvt != null)
                    {
                        PEN_INFO results = (PEN_INFO)objResult;
                        syncNoteDataEvt(results.nStatus, results.nX, results.nY, results.nPress);
                    }
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SLAVE_VERSION:
                {
                    Object objResult = ByteToStruct(report.payload, typeof(st_version));
                    if(slaveVersionEvt != null)
                        slaveVersionEvt((st_version)objResult);
                }
                break;


                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SLAVE_ERROR:
                {
                    if(slaveErrorEvt != null)
                        slaveErrorEvt((eSlaveError)report.payload[0]);
                }
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_KEY_PRESS:
                {
                    if (keyPressEvt != null)
                        keyPressEvt((eKeyPress)report.payload[0]);
                }       
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SHOW_PAGE:
                {
                    if (showPageEvt != null)
                        showPageEvt(0, report.payload[0], report.payload[1]);
                        
                }       
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_ENTER_ADJUST_MODE:
                {
                    if (enterAdjustModeEvt != null)
                        enterAdjustModeEvt();
                }
                break;

                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_MODULE_ADJUST_RESULT:
                {
                    if (adjustResultEvt != null)
                        adjustResultEvt((eAdujstResult)report.payload[0]);
                }
                break;
                case (Byte)ROBOT_NEBULA_TYPE.ROBOT_DEVICE_CHANGE:
                {
                    if (deviceChangeEvt != null)
                    {
                        bool bStatus = (report.reserved == 0) ? true : false;
                        UInt16 uPid = BitConverter.ToUInt16(report.payload, 0);
                        deviceChangeEvt(bStatus, uPid);
                    }
                }
                break;
            	// These command ids are accepted and ignored, the same as the default case.
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SET_RTC:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_ENTER_SYNC:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_EXIT_SYNC:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_GET_SYNC_HEAD:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_VOTE_ANSWER:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_SET_NAME:
            	case (Byte)ROBOT_NEBULA_TYPE.ROBOT_MODULE_VERSION:
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the first Marshal.SizeOf(type) bytes into unmanaged memory and marshals them into
        /// a boxed struct; any extra bytes are ignored. For a 10-byte struct and a 62-byte payload,
        /// bytes 0 to 9 are used. It is static so that the static recv_data can call it.
        /// </summary>
        public static object ByteToStruct(Byte[] bytes, Type type)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(type);
            //byte数组长度小于结构体的大小
            if (size > bytes.Length)
            {
                //返回空
                return null;
            }
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将byte数组拷贝到分配好的内存空间
            Marshal.Copy(bytes, 0, structPtr, size);
            //将内存空间转换为目标结构体
            object obj = Marshal.PtrToStructure(structPtr, type);
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //返回结构体
            return obj;
        }

        /// <summary>
        /// Formats every byte as two lowercase hex digits with no separator, so 0xAB and 0x01 give
        /// "ab01".
        /// </summary>
        private string GetMac(byte[] mac)
        {
            var sb = new StringBuilder();
            foreach (byte b in mac)
            {
                sb.AppendFormat("{0:x2}", b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Creates the controller on the first call, which also starts its worker thread. After
        /// _ConnectDispose clears _instance, the next call builds a new controller with a new
        /// thread.
        /// </summary>
        public static telmevexController GetInstance()
        {
            if (_instance == null)
            {
                _instance = new telmevexController();

            }
            return _instance;
        }

        /// <summary>
        /// Sets only the managed routing field. Unlike _ConnectInitialize, it does not inform the
        /// driver.
        /// </summary>
        public eDeviceType Device_Type
        {
            get
            {
                return m_deviveType;
            }
            set
            {
                m_deviveType = value;
            }
        }       
        /// <summary>
        /// The delegate is kept in m_ps so the garbage collector cannot reclaim it while the driver
        /// holds the function pointer. A delegate held only in a local could be collected between
        /// callbacks. The type is stored before the driver call so the first reports are routed by
        /// it.
        /// </summary>
        public void _ConnectInitialize(eDeviceType eDevTy, IntPtr pContext)
        {
            m_ps = new DataCallBack(recv_data);

            eDeviceType dType = eDevTy;
            m_deviveType = eDevTy;

            ConnectInitialize((int)dType, m_ps, pContext);
        }        

        /// <summary>
        /// Keeps its own work short: it copies, queues and signals, and leaves parsing to the
        /// worker. It always reads 62 bytes from byteArray, whatever nValue holds.
        /// </summary>
        static void recv_data(IntPtr byteArray, Int32 nValue, IntPtr pValue)
        {
            byte[] byteTemp = new byte[62];
            Marshal.Copy(byteArray, byteTemp, 0, 62);

            object res = ByteToStruct(byteTemp, typeof(ROBOT_REPORT));

            lock (lockThis)
            {
                qData.Enqueue((ROBOT_REPORT)res);
            }

            // Set after the lock is released, so the worker can take the lock as soon as it wakes.
            mEvent.Set();
        }

        public Int32 _ConnectOpen()
        {
            // Returns the driver's result code unchanged.
            return ConnectOpen();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void _ConnectDispose()
        {                        
            //停止线程接收
            if (m_bRuning || m_handleDataThread != null)
            {
                // The flag is cleared first and the worker is then woken, so it exits through the
                // check after WaitOne. It gets 500 ms to finish before Abort is called.
                m_bRuning = false;
                mEvent.Set();
                if(!m_handleDataThread.Join(500))
                {
                    m_handleDataThread.Abort();
                }
                m_handleDataThread = null;
            }

            // The driver is released only after the worker has been stopped.
            ConnectDispose();


            // Dropping the singleton makes the next GetInstance build a fresh controller, because
            // this one's worker is gone.
            if (_instance != null)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// 关闭设备连接
        /// </summary>
        public void _CloseConnect()
        {
            // Releases only the driver connection. The worker thread keeps waiting on mEvent and
            // the singleton stays in place.
            ConnectDispose();
        }

        /// <summary>
        /// 判断当前设备是否处于连接状态
        /// </summary>
        /// <returns> true->连接，false->断开 </returns>
        public bool _IsConnected()
        {
            // Asks the driver directly each time; no connection state is cached on the managed
            // side.
            return IsConnected();
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="pCmdId">命令</param>
        public void _Send(cmdId pCmdId)
        {
            Send(pCmdId);
        }

        /// <summary>
        /// 配置3字节
        /// </summary>
        /// <param name="nCustumNum"> 公司号 </param>
        /// <param name="nClassNum"> 班级号 </param>
        /// <param name="nDeviceNum"> 设备号 </param>
        public void _SetConfig(Int32 nCustumNum, Int32 nClassNum, Int32 nDeviceNum)
        {
            // The three numbers are forwarded as is. The result arrives later as a
            // ROBOT_SET_DEVICE_NUM report on setDeviceNetNumEvt.
            SetConfig(nCustumNum, nClassNum, nDeviceNum);
        }

        public Int32 _GetDeviceCount()
        {
            return GetDeviceCount();
        }

        public bool _GetAvailableDevice(int i, ref UInt16 nPid,ref UInt16 nVid, ref string strName, ref eDeviceType dtype )
        {

            USB_INFO usbinfo = new USB_INFO();
            // Reads index i from the driver. When this returns false, every ref argument is left
            // unchanged.
            bool bRes = GetDeviceInfo(i, ref usbinfo);
            if(!bRes)
                return false;

            // The name bytes are decoded as ASCII and cut at the first NUL found after position 0,
            // which drops the rest of the fixed-size buffer.
            strName = Encoding.ASCII.GetString(usbinfo.szDevName);
            int nLength = strName.IndexOf('\0'); //获取第一个\0出现的下标

            if(nLength > 0)
                strName = strName.Substring(0, nLength);

            nVid = usbinfo.nVendorNum;
            nPid = usbinfo.nProductNum;

            DEVICE_INFO devInfo = new DEVICE_INFO();
            // The type comes from a second query. If that query fails, dtype keeps the caller's
            // value and the method still returns true.
            if(true == GetDeviceInfo2(i,ref devInfo))
            {
                dtype = devInfo.type ;
            }
            return bRes;
        }        

        public void connectSlaveDevice(int nID)
        {
            ConnectSlave(nID);
        }

        public void bind(string mac)
        {
            Bind(mac);
        }

        public void setSlaveDeviceName(string strSlaveName)
        {
            SetSlaveName(strSlaveName);
        }

        public void setCanvasSize(Int32 nWidth, Int32 nHeight)
        {
            SetCanvasSize(nWidth, nHeight);
        }

        public void setDeviceType(Int32 nDeviceType)
        {
            SetDeviceType(nDeviceType);
        }

        public void setOffset(Int32 nOffsetX, Int32 nOffsetY)
        {
            SetOffset(nOffsetX, nOffsetY);
        }
       
        public void setIsHorizontal(bool bHorizontal)
        {
            SetIsHorizontal(bHorizontal);
        }

        public Int32 getWidth()
        {
            return Width();
        }

        public Int32 getHeight()
        {
            return Height();
        }

        public void rotate(Int32 nAngle)
        {
            Rotate(nAngle);
        }

        /// <summary>
        /// The default true is applied here, so a bare call switches multi-vote on.
        /// </summary>
        public void voteMulit(bool bMulit = true)
        {
            VoteMulit(bMulit);
        }

        public void setPenWidthF(float fPenWidth)
        {
            SetPenWidth(fPenWidth);
        }

        public void _in(ref PEN_INFO penInfo)
        {
            In(ref penInfo);
        }

        public void setPressStatus(bool bPress)
        {
            SetPressStatus(bPress);
        }

        public void setTrailsIsOptimize(bool bOptimize)
        {
            // handleP1Data reads this local flag to choose the packet layout, so it is set
            // together with the driver's own flag.
            m_bTrailsOptimize = bOptimize;
            SetOptimizeStatus(bOptimize);
        }
       
        public void setPage(int nPage)
        {
            SetPage(nPage);
        }

        public void setPointDelay(float delay)
        {
            SetPointDelay(delay);
        }

        public void setPointDamping(float damping)
        {
            SetPointDamping(damping);
        }

        public void setBaseWidth(float width)
        {
            SetBaseWidth(width);
        }

        public void setEndWidth(float width)
        {
            SetEndWidth(width);
        }

        public void setWidthDecrease(float decrease)
        {
            SetWidthDecrease(decrease);
        }

        public float[] toPath(float[] points, int len, int[] nLen)
        {
            // ToPath runs before PathOf reads nLen, so the length used is whatever the driver left
            // in nLen[0].
            return PathOf(ToPath(points, len, nLen), nLen);
        }

        public float[] toTrailsPath(float[] points, int len, int[] nLen)
        {
            return PathOf(ToTrailsPath(points, len, nLen), nLen);
        }

        // The driver hands back its own array of nLen[0] floats, which a float[] return can't
        // marshal: it is copied out and given back to the driver.
        private float[] PathOf(IntPtr path, int[] nLen)
        {
            float[] result = new float[nLen[0]];
            Marshal.Copy(path, result, 0, nLen[0]);
            // Freed only after the copy, so the array returned to the caller is fully managed.
            FreeMemory(path);
            return result;
        }

        public void freeMemory(IntPtr pContext)
        {
            // Passes the pointer straight to the driver's FreeMemory, the same call PathOf uses on
            // returned paths.
            FreeMemory(pContext);
        }

        public void setClassSSID(string ssid, int len)
        {
            // The text and its length are passed as separate arguments to the driver.
            SetClassSSID(ssid, len);
        }

        public void setClassPwd(string pwd, int len)
        {
            SetClassPwd(pwd, len);
        }

        public void setStudentID(string id, int len)
        {
            SetStudentID(id, len);
        }

        public void setMqttIp(string ip, int len)
        {
            SetMqttIp(ip, len);
        }

        public void setPwd(string pwd)
        {
            SetPwd(pwd);
        }

        public void setSecret(string sercet)
        {
            SetSecret(sercet);
        }

        public int getDeviceType(bool bSlave)
        {
            // Returns the driver's type as a raw int, while getDeviceType2 returns the same query
            // typed as eDeviceType.
            return GetDeviceType(bSlave);
        }

        public eDeviceType getDeviceType2(bool bSlave)
        {
            return GetDeviceType2(bSlave);
        }
              
        public void setKey(string keyStr)
        {
            SetKey(keyStr);
        }

       

        public void setDeviceMode(eDeviceMode type)
        {
            SetDeviceMode(type);
        }

        public void setFBDeviceMessgae(string msg)
        {
            SetFBDeviceMessgae(msg);
        }

        public void SetOnResultCallback()
        {
            // Does nothing unless a handler is already subscribed. The delegate is copied into
            // m_resultCallback so a managed reference keeps it alive. Handlers added later reach
            // the driver only when this method is called again.
            if (resultCallback_tEvt != null)
            {
                gchandld = GCHandle.Alloc(this);
                iPtrThis_ = GCHandle.ToIntPtr(gchandld);
                m_resultCallback = resultCallback_tEvt;
                setOnResultCallback(m_resultCallback, iPtrThis_);
            }
        }

        public void SetUserInfo(string user_id, string secret, int source)
        {
            setUserInfo(user_id, secret, source);
        }

        public void SetSyncTimeout(int ms = 5000)
        {
            // When no value is given, the default of 5000 ms is forwarded.
            setSyncTimeout(ms);
        }

        public int OpenRecog(int maxSize = 3000, bool autoAppend = false)
        {
            // Defaults of 3000 for maxSize and false for autoAppend are applied here when omitted.
            return openRecog(maxSize, autoAppend);
        }

        public void SetCacheStatus(bool cache)
        {
            setCacheStatus(cache);
        }

        public int CreateRecogNote(string note_key, int language, int direct = 0)
        {
            return createRecogNote(note_key, language, direct);
        }

        public int AppendNote(string note_key, int draw = 0)
        {
            // Calls appendNote2, which takes only the note key and draw flag and no point array.
            return appendNote2(note_key, draw);
        }

        public int RecogNote(string user_id, string note_key)
        {
            return recogNote(user_id, note_key);
        }

        public void CloseRecog()
        {
            closeRecog();
        }

        
      
        public void initDeletgate(ref returnPointData datad)
        {
            // Replaces any earlier point delegate. The ref only carries the delegate reference in.
            m_dataDelgate = datad;
        }

        public void outputPointData(byte bIndex, byte bPenStatus, Int16 bx, Int16 by, Int16 bPress)
        {
        }


        /// <summary>
        /// Every import uses cdecl and ANSI strings. Where a bool return is declared, it is
        /// marshalled as one byte through I1.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ConnectInitialize(Int32 nDeviceType, DataCallBack pCallBack, IntPtr pContext);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 ConnectOpen();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ConnectDispose();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool IsConnected();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Send(cmdId pCmdId);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Update(string strFileNameMcu, string strFileNameBle, IntPtr pVersion);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Update2(string strFileNameMcu, string strFileNameBle, eDeviceType pVersion);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void UpdateMcu(string[] fileMcu);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetConfig(Int32 nCustumNum, Int32 nClassNum, Int32 nDeviceNum);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 GetDeviceCount();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool GetDeviceInfo(Int32 i, ref USB_INFO usbinfo);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool GetDeviceInfo2(Int32 i, ref DEVICE_INFO devInfo);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool Open(Int32 nVid, Int32 nPid, bool bAll);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ConnectSlave(Int32 nID);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Bind(string mac);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetSlaveName(string slaveName);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetCanvasSize(Int32 nWidth, Int32 nHeight);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetDeviceType(Int32 nDeviceType);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetOffset(Int32 nOffsetX, Int32 nOffsetY);

        /// <summary>
        /// A bool parameter without MarshalAs, like this one, is marshalled as a 4-byte value.
        /// SetPressStatus and SetOptimizeStatus mark theirs as one byte.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetIsHorizontal(bool bHorizontal);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 Width();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int32 Height();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Rotate(Int32 nAngle);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void VoteMulit(bool bMulit = true);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPenWidth(float fPenWidth);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void GetPenWidth();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void In(ref PEN_INFO penInfo);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPressStatus([MarshalAs(UnmanagedType.I1)]bool bPress);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetOptimizeStatus([MarshalAs(UnmanagedType.I1)]bool bOptimize);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPage(Int32 nPage);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPointDelay(float delay);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPointDamping(float damping);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetBaseWidth(float width);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetEndWidth(float width);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetWidthDecrease(float decrease);

        /// <summary>
        /// Returns a driver-owned float buffer and writes its length into nLen[0]. PathOf copies
        /// the buffer and hands it back through FreeMemory.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ToPath(float[] points, Int32 len, Int32[] nLen);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ToTrailsPath(float[] points, Int32 len, Int32[] nLen);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void FreeMemory(IntPtr pContext);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetClassSSID(string ssid, int len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetClassPwd(string pwd, int len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetStudentID(string id, int len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetMqttIp(string ip, int len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPwd([MarshalAs(UnmanagedType.LPStr)]string pwd);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetSecret([MarshalAs(UnmanagedType.LPStr)]string sercet);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetDeviceType(bool bSlave);

        /// <summary>
        /// Same query as GetDeviceType, but the return value is marshalled directly as the
        /// eDeviceType enum.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern eDeviceType GetDeviceType2(bool bSlave);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UpdateFont([MarshalAs(UnmanagedType.LPStr)]string fileFont);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetKey(string key);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetBmp(string buffer, int len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void UpdateEmr(string file);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetMac(Int32 type, string mac, Int32 len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetE3WMac(Int32 type, string mac, Int32 len);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPenType(ePenType type);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetPaperType(ePaperType type);
                
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetDeviceMode(eDeviceMode type);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetButtonActive(bool active);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetX10InstallOffset(Int32 jediOffsetX, Int32 jediOffsetY, Int32 oid3sOffsetX, Int32 oid3sOffsetY, Int32 nAngle);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void openX10Offset(bool isOpen);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void openX10AngleOffset(bool isOpen);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetFBDeviceMessgae([MarshalAs(UnmanagedType.LPStr)] string msg);

        /// <summary>
        /// Receives the result delegate and a context pointer. SetOnResultCallback keeps both in
        /// fields for as long as the driver may use them.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setOnResultCallback(ResultCallback_t pCallBack, IntPtr pContext);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setUserInfo(string user_id, string secret, [In] int source);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setSyncTimeout([In]int ms = 5000);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int openRecog([In] int maxSize = 3000, [In, MarshalAs(UnmanagedType.I1)] bool autoAppend = false);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setCacheStatus([In]bool cache);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int createRecogNote(string note_key, [In] int language, [In]int direct = 0);

        /// <summary>
        /// Takes an unmanaged pen array and its size, unlike appendNote2, which AppendNote uses.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int appendNote(IntPtr pen_array, [In] int array_size, string note_key, [In] int draw = 0);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int appendNote2(string note_key, [In] int draw = 0);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int recogNote(string user_id, string note_key);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void closeRecog();

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void openMouseControl([In] [MarshalAs(UnmanagedType.I1)] bool isOpen = false);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetWindowSize(int width, int height);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetDeviceSize(int width, int height);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetCanvasSizeAndPos(int width, int height, float fX, float fY);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetDevicePacket(int nX, int nY, int nStatus, float nWidth, int nSpeed);

        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetMouseMode([In] [MarshalAs(UnmanagedType.I1)] bool isOpen = false);

        /// <summary>
        /// Takes a PacketCallback, whose parameters are all marked In, plus a context pointer.
        /// </summary>
        [DllImport("RobotUsbWrapper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetOnPacketCallback(PacketCallback pCallback, IntPtr context);

        /// <summary>
        /// Backing field for GetInstance. It is static so the controller outlives its first caller,
        /// and only _ConnectDispose clears it.
        /// </summary>
        private static telmevexController _instance = null;


    }
}
