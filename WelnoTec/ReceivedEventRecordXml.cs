/*
 * Holds a received event message and its source identifier, which the constructor trims and so
 * rejects null with an exception.
 */
using System;
using GalleVex;

namespace WelnoTec {
    public class ReceivedEventRecordXml {
        public string Message;
        public string SourceID = "";

        public ReceivedEventRecordXml() {
        }

        public ReceivedEventRecordXml( string msg , string sourceid ) {
            this.Message = msg;
            this.SourceID = sourceid.Trim();
        }
    }

}
