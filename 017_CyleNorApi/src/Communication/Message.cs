#if !LHT
namespace CyleNor.Api.Communication
#else
namespace CyleNor.Api.CommunicationStation
#endif
{
    /// <summary>
    /// Abstraction of a message to be sent or received via the respective forwarders.
    /// The mimimum message contains a payload string which is converted to a byte stream before sending.
    /// </summary>
    internal class Message
    {
        #region private stuff
        private string _Payload;
        private string _ChannelName;
        #endregion

        #region properties
        public string ChannelName
        {
            get { return _ChannelName; }
            set { _ChannelName = value; }
        }

        public string Payload
        {
            get { return _Payload; }
            set { this._Payload = value; }
        }       
        #endregion

        public Message(string p_Payload, string p_ChannelName)
        {
            _Payload = p_Payload;
            _ChannelName = p_ChannelName;
        }
    }
}
