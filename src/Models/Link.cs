/*
 * Entity for a link row, mapped by LinkServices to the "link" table. Every field starts non-null:
 * strings are empty, Status is true and both timestamps are set to TimeHelper.Now at construction.
 * A new Link can therefore be inserted without setting every column. The properties are plain
 * get/set wrappers over these fields.
 */
using System;

namespace Lanravia.Models
{
    [Serializable]
    public class Link : IModels
    {

        private long _ID;
        private long _LinkChannelId;
        private string _title = string.Empty;
        private string _img = string.Empty;
        private string _image = string.Empty;
        private string _comment = string.Empty;
        private long _pid;
        private string _url = string.Empty;
        /// <summary>
        /// A new Link is enabled by default through this initializer.
        /// </summary>
        private bool _Status = true;
        /// <summary>
        /// Set for each instance when it is constructed, not when it is saved.
        /// </summary>
        private DateTime _addTime = TimeHelper.Now;
        private string _addIp = string.Empty;
        private DateTime _lastTime = TimeHelper.Now;
        private string _lastIp = string.Empty;

        public long ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        /// <summary>
        /// Virtual so Entity Framework can override it for lazy loading. LinkServices maps it as
        /// required, with LinkChannelId as the foreign key.
        /// </summary>
        public virtual LinkChannel LinkChannel { get; set; }
        /// <summary>
        /// Must hold the ID of an existing LinkChannel row. The field starts at 0.
        /// </summary>
        public long LinkChannelId
        {
            set { _LinkChannelId = value; }
            get { return _LinkChannelId; }
        }
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }
        public string img
        {
            set { _img = value; }
            get { return _img; }
        }
        public string image
        {
            set { _image = value; }
            get { return _image; }
        }
        public string comment
        {
            set { _comment = value; }
            get { return _comment; }
        }
        public long pid
        {
            set { _pid = value; }
            get { return _pid; }
        }
        public string url
        {
            set { _url = value; }
            get { return _url; }
        }
        public bool Status
        {
            set { _Status = value; }
            get { return _Status; }
        }
        public DateTime addTime
        {
            set { _addTime = value; }
            get { return _addTime; }
        }
        public string addIp
        {
            set { _addIp = value; }
            get { return _addIp; }
        }
        public DateTime lastTime
        {
            set { _lastTime = value; }
            get { return _lastTime; }
        }
        public string lastIp
        {
            set { _lastIp = value; }
            get { return _lastIp; }
        }
    }
}
