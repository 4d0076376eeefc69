/*
 * EmailAddress is an immutable pair of address and display name; Email is a mutable message with
 * sender, recipient arrays, subject, body, an IsHtml flag and a Guid for attachments.
 */
using System;

namespace TELTETEC.API {
    public class EmailAddress {
		public EmailAddress(string address, string name) {
            this.Address = address;
            this.Name = name;
        }

        public string Address { get; }
        public string Name { get; }
    }

	public class Email {
		public EmailAddress From;
		public EmailAddress[] To;
		public EmailAddress[] Cc;
		public EmailAddress[] Bcc;
		public string Subject;
		public string Body;
		public bool IsHtml;
		public System.Guid AttachedFileCollection;
	}

}
