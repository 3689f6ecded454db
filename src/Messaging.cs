using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// Names a type of message; its XML is what a message board is sent.
	/// </summary>
	public interface IMessageTypeDescriptor
	{
		string MessageId { get; set; }
		string Xml { get; }
	}

	public class MessageTypeDescriptor : IMessageTypeDescriptor
	{
		string _messageId = null;

		public string MessageId
		{
			get { return _messageId; }
			set { _messageId = value; }
		}

		/// <summary>
		/// The descriptor as XML text, with the MessageId as an attribute.
		/// </summary>
		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement element = document.CreateElement("MessageTypeDescriptor");
				element.SetAttribute("MessageId", _messageId);
				return element.OuterXml;
			}
		}
	}

	/// <summary>
	/// The shell's local message board, which the shell itself implements.
	/// </summary>
	public interface ILocalMessageBoard
	{
		void SendMessage(string messageTypeXml, object data);
	}
}
