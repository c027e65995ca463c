using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Welririx.Resources.ExternalMessages.ExchangeProxies
{
	/// <summary>
	/// Calls the Exchange Web Services endpoint: each request goes as a SOAP 1.1 envelope with the impersonation header.
	/// </summary>
	public class ExchangeServiceBinding
	{
		/// <summary>
		/// Namespace of the SOAP 1.1 envelope
		/// </summary>
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// URL of the endpoint
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Credentials of the service account
		/// </summary>
		public ICredentials Credentials { get; set; }

		/// <summary>
		/// The mailbox the requests act in
		/// </summary>
		public ExchangeImpersonationType ExchangeImpersonation { get; set; }

		/// <summary>
		/// Creates items.
		/// </summary>
		/// <param name="request">The request</param>
		/// <returns>The response</returns>
		public CreateItemResponseType CreateItem(CreateItemType request)
		{
			return Invoke<CreateItemResponseType>("CreateItem", request);
		}

		/// <summary>
		/// Finds items.
		/// </summary>
		/// <param name="request">The request</param>
		/// <returns>The response</returns>
		public FindItemResponseType FindItem(FindItemType request)
		{
			return Invoke<FindItemResponseType>("FindItem", request);
		}

		/// <summary>
		/// Deletes items.
		/// </summary>
		/// <param name="request">The request</param>
		/// <returns>The response</returns>
		public DeleteItemResponseType DeleteItem(DeleteItemType request)
		{
			return Invoke<DeleteItemResponseType>("DeleteItem", request);
		}

		/// <summary>
		/// Posts a request in an envelope and reads the response from the answer's body.
		/// </summary>
		/// <typeparam name="T">Type of the response</typeparam>
		/// <param name="action">Name of the operation</param>
		/// <param name="request">The request</param>
		/// <returns>The response</returns>
		private T Invoke<T>(string action, object request)
		{
			StringBuilder envelope = new StringBuilder();

			using (XmlWriter writer = XmlWriter.Create(envelope, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("soap", "Envelope", SoapNamespace);
				writer.WriteStartElement("Header", SoapNamespace);
				new XmlSerializer(typeof(ExchangeImpersonationType)).Serialize(writer, ExchangeImpersonation);
				writer.WriteEndElement();
				writer.WriteStartElement("Body", SoapNamespace);
				new XmlSerializer(request.GetType()).Serialize(writer, request);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			using (HttpClient client = new HttpClient(new HttpClientHandler { Credentials = Credentials }))
			using (HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, Url))
			{
				message.Content = new StringContent(envelope.ToString(), Encoding.UTF8, "text/xml");
				message.Headers.Add("SOAPAction", "\"" + EwsNamespaces.Messages + "/" + action + "\"");

				using (HttpResponseMessage response = client.Send(message))
				using (StreamReader reader = new StreamReader(response.Content.ReadAsStream()))
				{
					string answer = reader.ReadToEnd();

					if (!response.IsSuccessStatusCode)
					{
						throw new WebException("Exchange answered " + (int)response.StatusCode + ": " + answer);
					}

					XElement body = XDocument.Parse(answer).Root.Element(XName.Get("Body", SoapNamespace));

					return (T)new XmlSerializer(typeof(T)).Deserialize(body.Elements().First().CreateReader());
				}
			}
		}
	}
}
