// Stand-in for Exchange: an Exchange Web Services SOAP endpoint that keeps calendar items per
// impersonated mailbox, and an SMTP receiver that keeps each message it is sent.

using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using SmtpServer;
using SmtpServer.ComponentModel;
using SmtpServer.Mail;
using SmtpServer.Net;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace Welririx.Stubs.ExchangeServer
{
	/// <summary>
	/// Stand-in for an Exchange server: the EWS endpoint for CreateItem, FindItem and DeleteItem, and an SMTP receiver.
	/// </summary>
	public class ExchangeServer : IDisposable
	{
		/// <summary>
		/// A calendar item of a mailbox
		/// </summary>
		public class CalendarItem
		{
			/// <summary>
			/// Id of the item
			/// </summary>
			public string Id { get; set; }

			/// <summary>
			/// Subject
			/// </summary>
			public string Subject { get; set; }

			/// <summary>
			/// Start, in UTC
			/// </summary>
			public DateTime Start { get; set; }

			/// <summary>
			/// End, in UTC
			/// </summary>
			public DateTime End { get; set; }

			/// <summary>
			/// Location
			/// </summary>
			public string Location { get; set; }

			/// <summary>
			/// Addresses of the required attendees
			/// </summary>
			public List<string> Attendees { get; set; }
		}

		/// <summary>
		/// A message the SMTP receiver was sent
		/// </summary>
		public class MailMessage
		{
			/// <summary>
			/// Sender
			/// </summary>
			public string From { get; set; }

			/// <summary>
			/// Recipients
			/// </summary>
			public List<string> To { get; set; }

			/// <summary>
			/// The message as sent
			/// </summary>
			public string Data { get; set; }
		}

		/// <summary>
		/// Keeps the messages the SMTP receiver is sent
		/// </summary>
		private class MailStore : MessageStore
		{
			/// <summary>
			/// The server that keeps the messages
			/// </summary>
			private readonly ExchangeServer m_oServer;

			/// <summary>
			/// Creates the store of a server.
			/// </summary>
			/// <param name="server">The server</param>
			public MailStore(ExchangeServer server)
			{
				m_oServer = server;
			}

			/// <summary>
			/// Keeps a message.
			/// </summary>
			public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
			{
				MailMessage message = new MailMessage { From = transaction.From.AsAddress(), To = transaction.To.Select(to => to.AsAddress()).ToList(), Data = Encoding.UTF8.GetString(buffer.ToArray()) };

				lock (m_oServer.Mail)
				{
					m_oServer.Mail.Add(message);
				}

				m_oServer.m_oLog.WriteLine("SMTP mail from " + message.From + " to " + string.Join(", ", message.To));

				return Task.FromResult(SmtpResponse.Ok);
			}
		}

		/// <summary>
		/// Namespace of the SOAP 1.1 envelope
		/// </summary>
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// Namespace of the EWS types
		/// </summary>
		private static readonly XNamespace Types = "http://schemas.microsoft.com/exchange/services/2006/types";

		/// <summary>
		/// Namespace of the EWS messages
		/// </summary>
		private static readonly XNamespace Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";

		/// <summary>
		/// The EWS endpoint
		/// </summary>
		private readonly HttpListener m_oListener = new HttpListener();

		/// <summary>
		/// The SMTP receiver
		/// </summary>
		private readonly SmtpServer.SmtpServer m_oSmtp;

		/// <summary>
		/// Where a line is written for each request and message
		/// </summary>
		private readonly TextWriter m_oLog;

		/// <summary>
		/// Starts the endpoint on the URL's host and port, and the SMTP receiver on the loopback port.
		/// </summary>
		/// <param name="ewsUrl">URL of the EWS endpoint</param>
		/// <param name="smtpPort">Port of the SMTP receiver</param>
		/// <param name="log">Where a line is written for each request and message</param>
		public ExchangeServer(string ewsUrl, int smtpPort, TextWriter log)
		{
			m_oLog = TextWriter.Synchronized(log);
			Mailboxes = new Dictionary<string, List<CalendarItem>>(StringComparer.OrdinalIgnoreCase);
			Mail = new List<MailMessage>();

			m_oListener.Prefixes.Add(new Uri(ewsUrl).GetLeftPart(UriPartial.Authority) + "/");
			m_oListener.Start();
			Task.Run(Listen);

			using (ManualResetEventSlim started = new ManualResetEventSlim())
			{
				EndpointListenerFactory listeners = new EndpointListenerFactory();
				ServiceProvider services = new ServiceProvider();

				listeners.EndpointStarted += (sender, e) => started.Set();
				services.Add(listeners);
				services.Add(new MailStore(this));

				m_oSmtp = new SmtpServer.SmtpServer(new SmtpServerOptionsBuilder().ServerName("localhost")
					.Endpoint(endpoint => endpoint.Endpoint(new IPEndPoint(IPAddress.Loopback, smtpPort))).Build(), services);
				m_oSmtp.StartAsync(CancellationToken.None);
				started.Wait(TimeSpan.FromSeconds(10));
			}
		}

		/// <summary>
		/// Calendar items by mailbox
		/// </summary>
		public Dictionary<string, List<CalendarItem>> Mailboxes { get; private set; }

		/// <summary>
		/// Messages the SMTP receiver was sent
		/// </summary>
		public List<MailMessage> Mail { get; private set; }

		/// <summary>
		/// Stops the endpoint and the receiver.
		/// </summary>
		public void Dispose()
		{
			m_oListener.Close();
			m_oSmtp.Shutdown();
			m_oSmtp.ShutdownTask.Wait(TimeSpan.FromSeconds(10));
		}

		/// <summary>
		/// Answers the requests one at a time until the endpoint stops.
		/// </summary>
		private async Task Listen()
		{
			while (m_oListener.IsListening)
			{
				HttpListenerContext context;

				try
				{
					context = await m_oListener.GetContextAsync();
				}
				catch (Exception)
				{
					break;
				}

				XElement answer;
				int status = 200;

				try
				{
					XDocument request = XDocument.Load(context.Request.InputStream);
					string mailbox = (string)request.Descendants(Types + "PrimarySmtpAddress").FirstOrDefault() ?? "";
					XElement operation = request.Root.Element(Soap + "Body").Elements().First();

					m_oLog.WriteLine("EWS " + operation.Name.LocalName + " for " + mailbox);

					lock (Mailboxes)
					{
						if (!Mailboxes.ContainsKey(mailbox))
						{
							Mailboxes[mailbox] = new List<CalendarItem>();
						}

						answer = Answer(operation, Mailboxes[mailbox]);
					}
				}
				catch (Exception exception)
				{
					status = 500;
					answer = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", exception.Message));
				}

				byte[] body = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", answer)).ToString());

				context.Response.StatusCode = status;
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// Carries out an operation on a mailbox.
		/// </summary>
		/// <param name="operation">The operation element of the body</param>
		/// <param name="mailbox">Calendar items of the impersonated mailbox</param>
		/// <returns>The response element</returns>
		private static XElement Answer(XElement operation, List<CalendarItem> mailbox)
		{
			List<XElement> messages = new List<XElement>();

			switch (operation.Name.LocalName)
			{
				case "CreateItem":
					foreach (XElement element in operation.Element(Messages + "Items").Elements(Types + "CalendarItem"))
					{
						CalendarItem item = new CalendarItem
						{
							Id = Guid.NewGuid().ToString("N"),
							Subject = (string)element.Element(Types + "Subject"),
							Start = ToUtc((string)element.Element(Types + "Start")),
							End = ToUtc((string)element.Element(Types + "End")),
							Location = (string)element.Element(Types + "Location"),
							Attendees = element.Descendants(Types + "EmailAddress").Select(address => address.Value).ToList()
						};

						mailbox.Add(item);
						messages.Add(Message("CreateItemResponseMessage", null, new XElement(Messages + "Items", new XElement(Types + "CalendarItem", ItemId(item.Id)))));
					}
					break;
				case "FindItem":
					XElement view = operation.Element(Messages + "CalendarView");
					DateTime start = ToUtc((string)view.Attribute("StartDate"));
					DateTime end = ToUtc((string)view.Attribute("EndDate"));
					List<CalendarItem> found = mailbox.FindAll(item => item.Start < end && item.End > start);

					messages.Add(Message("FindItemResponseMessage", null, new XElement(Messages + "RootFolder", new XAttribute("TotalItemsInView", found.Count), new XAttribute("IncludesLastItemInRange", "true"),
						new XElement(Types + "Items", found.Select(item => new XElement(Types + "CalendarItem", ItemId(item.Id), new XElement(Types + "Subject", item.Subject),
							new XElement(Types + "Start", FromUtc(item.Start)), new XElement(Types + "End", FromUtc(item.End)), new XElement(Types + "Location", item.Location)))))));
					break;
				case "DeleteItem":
					foreach (XElement id in operation.Descendants(Types + "ItemId"))
					{
						bool removed = mailbox.RemoveAll(item => item.Id == (string)id.Attribute("Id")) > 0;

						messages.Add(Message("DeleteItemResponseMessage", removed ? null : "The specified object was not found in the store."));
					}
					break;
				default:
					throw new InvalidOperationException("The stand-in does not serve " + operation.Name.LocalName);
			}

			return new XElement(Messages + operation.Name.LocalName + "Response", new XAttribute(XNamespace.Xmlns + "m", Messages), new XAttribute(XNamespace.Xmlns + "t", Types),
				new XElement(Messages + "ResponseMessages", messages));
		}

		/// <summary>
		/// A response message: success, or an error with its text.
		/// </summary>
		/// <param name="name">Element name</param>
		/// <param name="error">Text of the error, null for success</param>
		/// <param name="content">Content after the response code</param>
		/// <returns>The message element</returns>
		private static XElement Message(string name, string error, params object[] content)
		{
			return new XElement(Messages + name, new XAttribute("ResponseClass", error == null ? "Success" : "Error"),
				error == null ? null : new XElement(Messages + "MessageText", error),
				new XElement(Messages + "ResponseCode", error == null ? "NoError" : "ErrorItemNotFound"), content);
		}

		/// <summary>
		/// An ItemId element.
		/// </summary>
		/// <param name="id">The id</param>
		/// <returns>The element</returns>
		private static XElement ItemId(string id)
		{
			return new XElement(Types + "ItemId", new XAttribute("Id", id), new XAttribute("ChangeKey", id));
		}

		/// <summary>
		/// Reads an xs:dateTime as UTC; one without an offset is taken to be UTC already.
		/// </summary>
		/// <param name="text">The text</param>
		/// <returns>The time in UTC</returns>
		private static DateTime ToUtc(string text)
		{
			return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
		}

		/// <summary>
		/// Writes a UTC time as xs:dateTime.
		/// </summary>
		/// <param name="time">The time</param>
		/// <returns>The text</returns>
		private static string FromUtc(DateTime time)
		{
			return XmlConvert.ToString(time, XmlDateTimeSerializationMode.Utc);
		}
	}
}
