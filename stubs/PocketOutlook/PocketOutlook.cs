// Stands in for the contact store of a Windows Mobile device (Microsoft.WindowsMobile.PocketOutlook),
// which no registry serves. It holds only the members that MainForm calls. Like a device, it keeps
// the contacts across runs: in an XML file whose path comes from the environment variable
// POCKETOUTLOOK_STORE, else pocket-contacts.xml in the Personal folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;

namespace Microsoft.WindowsMobile.PocketOutlook
{
	public class OutlookSession : IDisposable
	{
		public ContactFolder Contacts { get; } = new ContactFolder();

		/// <summary>
		/// This stub's Dispose does nothing, unlike the library's session, which releases its
		/// connection to the device's contact store.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class ContactFolder
	{
		public ContactCollection Items { get; } = new ContactCollection();
	}

	public class ContactCollection : IEnumerable<Contact>
	{
		static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(List<Contact>));
		readonly string path = Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "pocket-contacts.xml");
		readonly List<Contact> contacts = new List<Contact>();

		internal ContactCollection()
		{
			if (File.Exists(path)) {
				using (FileStream stream = File.OpenRead(path)) {
					contacts = (List<Contact>)serializer.ReadObject(stream);
				}
			}
			foreach (Contact contact in contacts) {
				contact.owner = this;
			}
		}

		public Contact this[int index] {
			get { return contacts[index]; }
		}

		public Contact AddNew()
		{
			Contact contact = new Contact();
			contact.owner = this;
			contacts.Add(contact);
			return contact;
		}

		/// <summary>
		/// Index of the first contact whose property value equals key, else -1.
		/// </summary>
		public int Find(PropertyDescriptor property, object key)
		{
			return contacts.FindIndex(contact => Equals(property.GetValue(contact), key));
		}

		public void Clear()
		{
			contacts.Clear();
			Save();
		}

		internal void Save()
		{
			using (FileStream stream = File.Create(path)) {
				serializer.WriteObject(stream, contacts);
			}
		}

		public IEnumerator<Contact> GetEnumerator()
		{
			return contacts.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// One contact: text fields are "" when unset, dates DateTime.MinValue, WebPage null.
	/// </summary>
	public class Contact
	{
		internal ContactCollection owner;

		/// <summary>
		/// Saves the contact, with the rest of its collection, to the store's file.
		/// </summary>
		public void Update()
		{
			owner.Save();
		}

		public DateTime Anniversary { get; set; }
		public DateTime Birthday { get; set; }
		public Uri WebPage { get; set; }
		public string AccountName { get; set; } = "";
		public string AssistantName { get; set; } = "";
		public string AssistantTelephoneNumber { get; set; } = "";
		public string Body { get; set; } = "";
		public string Business2TelephoneNumber { get; set; } = "";
		public string BusinessAddressCity { get; set; } = "";
		public string BusinessAddressCountry { get; set; } = "";
		public string BusinessAddressPostalCode { get; set; } = "";
		public string BusinessAddressState { get; set; } = "";
		public string BusinessAddressStreet { get; set; } = "";
		public string BusinessFaxNumber { get; set; } = "";
		public string BusinessTelephoneNumber { get; set; } = "";
		public string CarTelephoneNumber { get; set; } = "";
		public string Categories { get; set; } = "";
		public string Children { get; set; } = "";
		public string CompanyName { get; set; } = "";
		public string CompanyTelephoneNumber { get; set; } = "";
		public string CustomerId { get; set; } = "";
		public string Department { get; set; } = "";
		public string Email1Address { get; set; } = "";
		public string Email2Address { get; set; } = "";
		public string Email3Address { get; set; } = "";
		public string FileAs { get; set; } = "";
		public string FirstName { get; set; } = "";
		public string GovernmentId { get; set; } = "";
		public string Home2TelephoneNumber { get; set; } = "";
		public string HomeAddressCity { get; set; } = "";
		public string HomeAddressCountry { get; set; } = "";
		public string HomeAddressPostalCode { get; set; } = "";
		public string HomeAddressState { get; set; } = "";
		public string HomeAddressStreet { get; set; } = "";
		public string HomeFaxNumber { get; set; } = "";
		public string HomeTelephoneNumber { get; set; } = "";
		public string IM1Address { get; set; } = "";
		public string IM2Address { get; set; } = "";
		public string IM3Address { get; set; } = "";
		public string JobTitle { get; set; } = "";
		public string LastName { get; set; } = "";
		public string Manager { get; set; } = "";
		public string MiddleName { get; set; } = "";
		public string MobileTelephoneNumber { get; set; } = "";
		public string Nickname { get; set; } = "";
		public string OfficeLocation { get; set; } = "";
		public string OtherAddressCity { get; set; } = "";
		public string OtherAddressCountry { get; set; } = "";
		public string OtherAddressPostalCode { get; set; } = "";
		public string OtherAddressState { get; set; } = "";
		public string OtherAddressStreet { get; set; } = "";
		public string PagerNumber { get; set; } = "";
		public string RadioTelephoneNumber { get; set; } = "";
		public string Spouse { get; set; } = "";
		public string Suffix { get; set; } = "";
		public string Title { get; set; } = "";
	}
}
