/*
 * Represents one portal message whose processing state is kept in MessagesTable, keyed by
 * _idMessage. A message is built either from a portal row holding a row number and a message name,
 * or through AutoPosted with row number 0. _idMessage stays 0 in every constructor, so it must be
 * assigned before any table call. SetAsProcessedAndAcknoledgementById records the acknowledgement
 * both in memory and in the table. IncrementRetry updates the table before the local counter.
 */
using System;

namespace ZTTransactions.Messages
{
    internal class Message
    {
        public enum Acknowledgement
        {
            Unprocessable = -2,
            ProcessingError = -1,
            Enqueued = 0,
            UnknownMessage = 1,
            NoTargetApplication = 2,
            StatefulProcessed = 3,
            StatelessProcessed = 4,
            StatelessDiscarded = 5,
            StartupDiscarded = 6
        }

        private long _idMessage;
        private long _cpRowNum;
        private string _mnMessage = string.Empty;
        private bool _ackSent;
        private DateTime _receivedTs = DateTime.Now;
        private Acknowledgement _acknowledgement;
        private bool _processed;
        private int _retryCount;

        public long IdMessage
        {
            get { return _idMessage; }
            set { _idMessage = value; }
        }
        public long CpRowNum
        {
            get { return _cpRowNum; }
            set { _cpRowNum = value; }
        }
        public string MnMessage
        {
            get { return _mnMessage; }
            set { _mnMessage = value; }
        }
        public bool AckSent
        {
            get { return _ackSent; }
            set { _ackSent = value; }
        }
        public DateTime ReceivedTs
        {
            get { return _receivedTs; }
            set { _receivedTs = value; }
        }
        public Acknowledgement MsgAcknowledgement
        {
            get { return _acknowledgement; }
            set { _acknowledgement = value; }
        }
        public bool Processed
        {
            get { return _processed; }
            set { _processed = value; }
        }
        public int RetryCount
        {
            get { return _retryCount; }
            set { _retryCount = value; }
        }
        public MessageDefinition DefinitionProperties
        {
            // Looked up in MessagesDictionary on every access, so changing MnMessage changes the
            // definition returned.
            get { return MessagesDictionary.GetDefintion(_mnMessage); }
        }

        public Message()
		{
		}

        public Message(string hrPortalRow)
        {
            string[] p = Global.SplitWBSRow(hrPortalRow, 2);
            // int.Parse throws if the first field is not an integer; the parsed value is widened
            // into a long.
            _cpRowNum = int.Parse(p[0]);
            _mnMessage = p[1];
        }

        public Message(int cpRowNum, string autoPostedMessage)
        {
            _cpRowNum = cpRowNum;
            _mnMessage = autoPostedMessage;
        }

        public void SetAsSent()
        {
            MessagesTable.SetSentByIdMessage(this._idMessage);
        }

        public void SetAsProcessedAndAcknoledgementById(Acknowledgement acknowledgement)
        {
            _acknowledgement = acknowledgement;
            MessagesTable.SetProcessedByIdMessage(this._idMessage);
            MessagesTable.SetAcknowledgementByIdMessage(this._idMessage, acknowledgement);

            // When the acknowledgement is UnknownMessage or the definition is stateless, the table
            // call also marks messages similar to this one, passed by id and name, with
            // StatelessDiscarded. DefinitionProperties is read only when the acknowledgement is
            // not UnknownMessage.
            if (acknowledgement == Acknowledgement.UnknownMessage || DefinitionProperties.IsStateless)
            {
                MessagesTable.SetAllSimilarMessageAsProcessedAndAcknoledgment(_idMessage, _mnMessage, Acknowledgement.StatelessDiscarded);
            }
        }

        public void IncrementRetry()
        {
            MessagesTable.IncrementRetry(_idMessage);
            _retryCount = _retryCount + 1;
        }

        public override string ToString()
        {
            // Example: row 5, name RELOAD and no acknowledgement set yet give 5|RELOAD|Enqueued,
            // since the enum default is its zero member, Enqueued.
            return string.Format("{0}|{1}|{2}", _cpRowNum, _mnMessage, _acknowledgement.ToString());
        }

        public static Message AutoPosted(string mnMessage)
        {
            return new Message(0, mnMessage);
        }
    }
}
