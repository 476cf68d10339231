/*
 * Classifies one raw event string from the host record system and extracts the item identifier and
 * whether images exist. The checks run in order, so a string that starts with XPT^ and also
 * contains ^RA^ is a patient event. Each instance takes its UID from a shared counter that is
 * incremented atomically, so the first UID is 2.
 */
using System;
using System.Threading;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Plugin.CPRS
{
    public class CPRSMessage
    {
        public string ID { get; set; }
        public CPRSMessageType Type { get; private set; }
        public string Identifier { get; private set; }
        public string RawContent { get; private set; }
        public bool HasImages { get; private set; }
		public int UID { get; private set; }

		private bool _IsProgressNote = false;

        private static int _UIDCounter = 1;

        public CPRSMessage(string id, string rawContent)
        {
            ID = id;
            RawContent = rawContent;
			UID = Interlocked.Increment(ref _UIDCounter);

            if (RawContent.StartsWith("XPT^"))
            {
                Type = CPRSMessageType.Patient;
            }
            else if (RawContent.Contains("^RA^"))
            {
                Type = CPRSMessageType.RadiologyReport;
            }
            else if (RawContent.Contains("^TIU^"))
            {
                Type = CPRSMessageType.TIUNote;
            }
            else if (RawContent.Contains("^PN^"))
            {
                Type = CPRSMessageType.TIUNote;
                _IsProgressNote = true;
            }
            else
            {
                Type = CPRSMessageType.Unknown;
            }

			if (Type == CPRSMessageType.RadiologyReport)
			{
				// Example: a^RA^b^c^d^e has six fields and gives RPT^CPRS^b^c^d^e; with five or
				// fewer fields Identifier stays null, but HasImages is still true.
				var detail = RawContent.Split(new char[] { '^' });
				if (detail.Length > 5)
				{
					Identifier = string.Format("RPT^CPRS^{0}^{1}^{2}^{3}", detail[2], detail[3], detail[4], detail[5]);
				}
				HasImages = true;
			}
			else if (Type == CPRSMessageType.TIUNote)
			{
				var detail = RawContent.Split(new char[] { '^' });
				// Progress notes carry the identifier one field later than other notes.
				int index = _IsProgressNote ? 5 : 4;
				if (detail.Length > index)
				{
					Identifier = detail[index];
				}
				if (!_IsProgressNote)
				{
					if (detail.Length > 12)
					{
						int imageCount = 0;
						// A missing field or a non-numeric count leaves zero, so HasImages stays
						// false; progress notes always count as having images.
						int.TryParse(detail[12], out imageCount);
						HasImages = (imageCount > 0);
					}
				}
				else
				{
					HasImages = true;
				}
            }
        }
    }
}
