using System;
using System.Xml.Serialization;

namespace Welririx.Resources.ExternalMessages.ExchangeProxies
{
	/// <summary>
	/// Namespaces of the Exchange Web Services schemas
	/// </summary>
	internal static class EwsNamespaces
	{
		/// <summary>
		/// The types schema
		/// </summary>
		public const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";

		/// <summary>
		/// The messages schema
		/// </summary>
		public const string Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
	}

	/// <summary>
	/// The SOAP header that makes the service account act in a mailbox
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	[XmlRoot("ExchangeImpersonation", Namespace = EwsNamespaces.Types)]
	public class ExchangeImpersonationType
	{
		/// <summary>
		/// The mailbox to act in
		/// </summary>
		public ConnectingSIDType ConnectingSID { get; set; }
	}

	/// <summary>
	/// Names the mailbox of an impersonation
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class ConnectingSIDType
	{
		/// <summary>
		/// SMTP address of the mailbox
		/// </summary>
		public string PrimarySmtpAddress { get; set; }
	}

	/// <summary>
	/// Base of the item ids
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public abstract class BaseItemIdType
	{
	}

	/// <summary>
	/// The id of an item
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class ItemIdType : BaseItemIdType
	{
		/// <summary>
		/// The id
		/// </summary>
		[XmlAttribute]
		public string Id { get; set; }
	}

	/// <summary>
	/// Well-known folders
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum DistinguishedFolderIdNameType
	{
		/// <summary>
		/// The calendar
		/// </summary>
		calendar
	}

	/// <summary>
	/// A well-known folder
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class DistinguishedFolderIdType
	{
		/// <summary>
		/// The folder
		/// </summary>
		[XmlAttribute]
		public DistinguishedFolderIdNameType Id { get; set; }
	}

	/// <summary>
	/// The folder that receives created items
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class TargetFolderIdType
	{
		/// <summary>
		/// The folder
		/// </summary>
		[XmlElement("DistinguishedFolderId")]
		public DistinguishedFolderIdType Item { get; set; }
	}

	/// <summary>
	/// Format of a body
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum BodyTypeType
	{
		/// <summary>
		/// HTML
		/// </summary>
		HTML
	}

	/// <summary>
	/// The body of an item
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class BodyType
	{
		/// <summary>
		/// Format of the body
		/// </summary>
		[XmlAttribute("BodyType")]
		public BodyTypeType BodyType1 { get; set; }

		/// <summary>
		/// The text
		/// </summary>
		[XmlText]
		public string Value { get; set; }
	}

	/// <summary>
	/// An e-mail address
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class EmailAddressType
	{
		/// <summary>
		/// The address
		/// </summary>
		public string EmailAddress { get; set; }
	}

	/// <summary>
	/// An attendee of a meeting
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class AttendeeType
	{
		/// <summary>
		/// Mailbox of the attendee
		/// </summary>
		public EmailAddressType Mailbox { get; set; }
	}

	/// <summary>
	/// An item of a mailbox
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class ItemType
	{
		/// <summary>
		/// Id of the item
		/// </summary>
		public ItemIdType ItemId { get; set; }

		/// <summary>
		/// Subject
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		/// Body
		/// </summary>
		public BodyType Body { get; set; }
	}

	/// <summary>
	/// A calendar item
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class CalendarItemType : ItemType
	{
		/// <summary>
		/// Start
		/// </summary>
		public DateTime Start { get; set; }

		/// <summary>
		/// True when Start is given
		/// </summary>
		[XmlIgnore]
		public bool StartSpecified { get; set; }

		/// <summary>
		/// End
		/// </summary>
		public DateTime End { get; set; }

		/// <summary>
		/// True when End is given
		/// </summary>
		[XmlIgnore]
		public bool EndSpecified { get; set; }

		/// <summary>
		/// Location
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// Required attendees
		/// </summary>
		[XmlArrayItem("Attendee")]
		public AttendeeType[] RequiredAttendees { get; set; }
	}

	/// <summary>
	/// Items of a create request
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class NonEmptyArrayOfAllItemsType
	{
		/// <summary>
		/// The items
		/// </summary>
		[XmlElement("Item", typeof(ItemType))]
		[XmlElement("CalendarItem", typeof(CalendarItemType))]
		public ItemType[] Items { get; set; }
	}

	/// <summary>
	/// Items of a response
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class ArrayOfRealItemsType
	{
		/// <summary>
		/// The items
		/// </summary>
		[XmlElement("Item", typeof(ItemType))]
		[XmlElement("CalendarItem", typeof(CalendarItemType))]
		public ItemType[] Items { get; set; }
	}

	/// <summary>
	/// Who is sent a meeting request or cancellation
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum CalendarItemCreateOrDeleteOperationType
	{
		/// <summary>
		/// Nobody
		/// </summary>
		SendToNone
	}

	/// <summary>
	/// How an item is deleted
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum DisposalType
	{
		/// <summary>
		/// Removed for good
		/// </summary>
		HardDelete
	}

	/// <summary>
	/// Which occurrences of a task are deleted
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum AffectedTaskOccurrencesType
	{
		/// <summary>
		/// All occurrences
		/// </summary>
		AllOccurrences
	}

	/// <summary>
	/// How deep a search goes
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum ItemQueryTraversalType
	{
		/// <summary>
		/// The folder itself
		/// </summary>
		Shallow
	}

	/// <summary>
	/// The properties a response carries by default
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum DefaultShapeNamesType
	{
		/// <summary>
		/// The id only
		/// </summary>
		IdOnly
	}

	/// <summary>
	/// Properties that can be asked for
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum UnindexedFieldURIType
	{
		/// <summary>
		/// Subject of an item
		/// </summary>
		[XmlEnum("item:Subject")]
		itemSubject,

		/// <summary>
		/// Start of a calendar item
		/// </summary>
		[XmlEnum("calendar:Start")]
		calendarStart,

		/// <summary>
		/// End of a calendar item
		/// </summary>
		[XmlEnum("calendar:End")]
		calendarEnd,

		/// <summary>
		/// Location of a calendar item
		/// </summary>
		[XmlEnum("calendar:Location")]
		calendarLocation
	}

	/// <summary>
	/// A property asked for
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class PathToUnindexedFieldType
	{
		/// <summary>
		/// The property
		/// </summary>
		[XmlAttribute]
		public UnindexedFieldURIType FieldURI { get; set; }
	}

	/// <summary>
	/// The properties a find answers
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class ItemResponseShapeType
	{
		/// <summary>
		/// The default properties
		/// </summary>
		public DefaultShapeNamesType BaseShape { get; set; }

		/// <summary>
		/// Further properties
		/// </summary>
		[XmlArrayItem("FieldURI", IsNullable = false)]
		public PathToUnindexedFieldType[] AdditionalProperties { get; set; }
	}

	/// <summary>
	/// A window of time in which calendar items are found
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public class CalendarViewType
	{
		/// <summary>
		/// Start of the window
		/// </summary>
		[XmlAttribute]
		public DateTime StartDate { get; set; }

		/// <summary>
		/// End of the window
		/// </summary>
		[XmlAttribute]
		public DateTime EndDate { get; set; }
	}

	/// <summary>
	/// Request to create items
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("CreateItem", Namespace = EwsNamespaces.Messages)]
	public class CreateItemType
	{
		/// <summary>
		/// Folder that receives the items
		/// </summary>
		public TargetFolderIdType SavedItemFolderId { get; set; }

		/// <summary>
		/// The items
		/// </summary>
		public NonEmptyArrayOfAllItemsType Items { get; set; }

		/// <summary>
		/// Who is sent meeting requests
		/// </summary>
		[XmlAttribute]
		public CalendarItemCreateOrDeleteOperationType SendMeetingInvitations { get; set; }

		/// <summary>
		/// True when SendMeetingInvitations is given
		/// </summary>
		[XmlIgnore]
		public bool SendMeetingInvitationsSpecified { get; set; }
	}

	/// <summary>
	/// Request to find items
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("FindItem", Namespace = EwsNamespaces.Messages)]
	public class FindItemType
	{
		/// <summary>
		/// The properties to answer
		/// </summary>
		public ItemResponseShapeType ItemShape { get; set; }

		/// <summary>
		/// The window of time
		/// </summary>
		[XmlElement("CalendarView")]
		public CalendarViewType Item { get; set; }

		/// <summary>
		/// Folders to search
		/// </summary>
		[XmlArrayItem("DistinguishedFolderId", Namespace = EwsNamespaces.Types, IsNullable = false)]
		public DistinguishedFolderIdType[] ParentFolderIds { get; set; }

		/// <summary>
		/// How deep to search
		/// </summary>
		[XmlAttribute]
		public ItemQueryTraversalType Traversal { get; set; }
	}

	/// <summary>
	/// Request to delete items
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("DeleteItem", Namespace = EwsNamespaces.Messages)]
	public class DeleteItemType
	{
		/// <summary>
		/// The items
		/// </summary>
		[XmlArrayItem("ItemId", typeof(ItemIdType), Namespace = EwsNamespaces.Types, IsNullable = false)]
		public BaseItemIdType[] ItemIds { get; set; }

		/// <summary>
		/// How the items are deleted
		/// </summary>
		[XmlAttribute]
		public DisposalType DeleteType { get; set; }

		/// <summary>
		/// Who is sent cancellations
		/// </summary>
		[XmlAttribute]
		public CalendarItemCreateOrDeleteOperationType SendMeetingCancellations { get; set; }

		/// <summary>
		/// True when SendMeetingCancellations is given
		/// </summary>
		[XmlIgnore]
		public bool SendMeetingCancellationsSpecified { get; set; }

		/// <summary>
		/// Which task occurrences are deleted
		/// </summary>
		[XmlAttribute]
		public AffectedTaskOccurrencesType AffectedTaskOccurrences { get; set; }

		/// <summary>
		/// True when AffectedTaskOccurrences is given
		/// </summary>
		[XmlIgnore]
		public bool AffectedTaskOccurrencesSpecified { get; set; }
	}

	/// <summary>
	/// Outcome of a response message
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Types)]
	public enum ResponseClassType
	{
		/// <summary>
		/// Success
		/// </summary>
		Success,

		/// <summary>
		/// Warning
		/// </summary>
		Warning,

		/// <summary>
		/// Error
		/// </summary>
		Error
	}

	/// <summary>
	/// The answer for one part of a request
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class ResponseMessageType
	{
		/// <summary>
		/// Text of an error
		/// </summary>
		public string MessageText { get; set; }

		/// <summary>
		/// Outcome
		/// </summary>
		[XmlAttribute]
		public ResponseClassType ResponseClass { get; set; }
	}

	/// <summary>
	/// The answer for created items
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class ItemInfoResponseMessageType : ResponseMessageType
	{
		/// <summary>
		/// The items with their ids
		/// </summary>
		public ArrayOfRealItemsType Items { get; set; }
	}

	/// <summary>
	/// The folder part of a find answer
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class FindItemParentType
	{
		/// <summary>
		/// The items found
		/// </summary>
		[XmlElement("Items", typeof(ArrayOfRealItemsType), Namespace = EwsNamespaces.Types)]
		public object Item { get; set; }

		/// <summary>
		/// Number of items found
		/// </summary>
		[XmlAttribute]
		public int TotalItemsInView { get; set; }
	}

	/// <summary>
	/// The answer of a find
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class FindItemResponseMessageType : ResponseMessageType
	{
		/// <summary>
		/// The folder searched
		/// </summary>
		public FindItemParentType RootFolder { get; set; }
	}

	/// <summary>
	/// The answers for the parts of a request
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class ArrayOfResponseMessagesType
	{
		/// <summary>
		/// The answers
		/// </summary>
		[XmlElement("CreateItemResponseMessage", typeof(ItemInfoResponseMessageType))]
		[XmlElement("FindItemResponseMessage", typeof(FindItemResponseMessageType))]
		[XmlElement("DeleteItemResponseMessage", typeof(ResponseMessageType))]
		public ResponseMessageType[] Items { get; set; }
	}

	/// <summary>
	/// Base of the responses
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	public class BaseResponseMessageType
	{
		/// <summary>
		/// The answers
		/// </summary>
		public ArrayOfResponseMessagesType ResponseMessages { get; set; }
	}

	/// <summary>
	/// Response to CreateItem
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("CreateItemResponse", Namespace = EwsNamespaces.Messages)]
	public class CreateItemResponseType : BaseResponseMessageType
	{
	}

	/// <summary>
	/// Response to FindItem
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("FindItemResponse", Namespace = EwsNamespaces.Messages)]
	public class FindItemResponseType : BaseResponseMessageType
	{
	}

	/// <summary>
	/// Response to DeleteItem
	/// </summary>
	[XmlType(Namespace = EwsNamespaces.Messages)]
	[XmlRoot("DeleteItemResponse", Namespace = EwsNamespaces.Messages)]
	public class DeleteItemResponseType : BaseResponseMessageType
	{
	}
}
