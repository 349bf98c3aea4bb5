/*
 * Holds one record of a message exchange as plain serializable fields: ids, a mobile number,
 * content texts, timing strings and two integer status fields. No member computes anything, so
 * every value is exactly what the last caller assigned.
 */
namespace Model
{
    using System;

    [Serializable]
    public class call
    {
        private int _userid;
        private int _taskid;
        private string _mobile;
        private string _content;
        /// <summary>
        /// updatetime and DeliverTime are stored as strings, not DateTime, so no format is checked
        /// or parsed here; callers must agree on the text layout.
        /// </summary>
        private string _updatetime;
        private string _mid;
        /// <summary>
        /// Id is a string while userid, taskid and InterfaceID are ints, so Id must be compared as
        /// text.
        /// </summary>
        private string _id;
        private int _weekIndex;
        private int _interfaceID;
        private string _mtContent;
        private string _accessCode;
        private string _extNo;
        private string _deliverTime;
        /// <summary>
        /// dealStatus and dealflags are separate ints that both default to 0; nothing here links
        /// one to the other.
        /// </summary>
        private int _dealStatus;
        private int _dealflags;
        public call()
        { }
        public int dealflags
        {
            get { return _dealflags; }
            set { _dealflags = value; }
        }
        public int dealStatus
        {
            set { _dealStatus = value; }
            get { return _dealStatus; }
        }
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int WeekIndex
        {
            set { _weekIndex = value; }
            get { return _weekIndex; }
        }
        public int InterfaceID
        {
            set { _interfaceID = value; }
            get { return _interfaceID; }
        }
        /// <summary>
        /// Property names mix lower and upper case, as in content and MtContent, so code that binds
        /// by name must use each spelling exactly.
        /// </summary>
        public string MtContent
        {
            set { _mtContent = value; }
            get { return _mtContent; }
        }
        public string AccessCode
        {
            set { _accessCode = value; }
            get { return _accessCode; }
        }
        public string ExtNo
        {
            set { _extNo = value; }
            get { return _extNo; }
        }
        public string DeliverTime
        {
            set { _deliverTime = value; }
            get { return _deliverTime; }
        }



        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public string mid
        {
            set { _mid = value; }
            get { return _mid; }
        }
        public string updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
    }
}
