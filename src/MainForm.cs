/*
 * Exports the device's Pocket Outlook contacts to an indented XML file, imports such a file back
 * into the contact store, and can clear the store after the user confirms. Each of the three
 * button handlers opens its own OutlookSession and disposes it when its work ends. Export writes a
 * Contacts root with one Contact element per contact: FileAsPO comes first, then each field that
 * holds data, named after its property. Import reads the file with a forward-only reader and looks
 * up each contact by its FileAs value. It passes each field element to SetContactProperty for a
 * new contact, or to SetExistingContactProperty, which asks about each differing value and logs it
 * to import_log.txt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Globalization;
using Microsoft.WindowsMobile.PocketOutlook;

namespace ExportContantsMobile50
{
	/// <summary>
	/// A single form with three action buttons, labels and a status bar. The status bar is the only
	/// UI state the handlers write, and each handler that goes ahead leaves it with a prompt to
	/// select the next action.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the controls before any handler can run. The click handlers rely on fields that
		/// InitializeComponent assigns, such as statusBar1, and on the Click wiring done there.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Writes every contact in the device store to an XML file the user picks. A text field is
		/// written only when it is not the empty string, a date only when its short form differs
		/// from that of DateTime.MinValue, and WebPage only when it is not null, so the import sees
		/// just the fields that hold data. If the dialog is cancelled, no file is written, the
		/// status bar is not touched and no session is opened.
		/// </summary>
		void buttonExport2_Click(object sender, System.EventArgs e)
		{
			// init
			SaveFileDialog dialog = new SaveFileDialog();
			// Suggested name in the save dialog. The user can change it before confirming.
			dialog.FileName = "pocket-export";
			dialog.Filter = "xml file | *.xml";
			// Only an OK result continues. Any other result returns at once without opening the
			// contact store.
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// export outlook database to xml file
				statusBar1.Text = "Export2xml started.";
				// Update repaints the status bar immediately. The export runs on the UI thread and
				// blocks it, so without this the new text would not appear until the handler
				// returned.
				statusBar1.Update();
				// Session on the device contact store. It stays open for the whole loop and is
				// disposed only after the XML writer has been closed.
				OutlookSession outlook = new OutlookSession();   
				
				// init off xml file (utf-8)
				XmlWriterSettings settings = new XmlWriterSettings();
				// Indentation puts each element on its own line. The import sets IgnoreWhitespace,
				// so it does not read this layout whitespace as content.
				settings.Indent = true;
				// Creates the file at the chosen path and replaces any existing file with that
				// name. The settings keep the XmlWriterSettings default encoding, UTF-8.
				XmlWriter writer = XmlWriter.Create(dialog.FileName, settings);
				
				// Root element. The import requires the first content element to be named exactly
				// Contacts. The WriteEndElement after the loop closes it.
				writer.WriteStartElement("Contacts");
				
				// Writes one Contact element per item, in the order the collection enumerates
				// them. An empty store produces a Contacts root with no children.
				foreach (Contact contact in outlook.Contacts.Items)
			   	{
			   		// < Contact >
			   		writer.WriteStartElement("Contact");
			   		
			   		// FileAsPO is written for every contact, even when empty. The import reads it
			   		// as the first child with ReadElementContentAsString and uses it as the lookup
			   		// key, so moving it later or making it conditional would make that read throw.
			   		writer.WriteElementString("FileAsPO", contact.FileAs);

			   		// Each text field below follows one rule: it is written only when it is not
			   		// exactly the empty string, using an ordinal comparison, so a value of a
			   		// single space is still exported. The element names match the case labels in
			   		// SetContactProperty and SetExistingContactProperty, and that match is what
			   		// routes each value back to the same property on import.
			   		if (!contact.AccountName.Equals("")) writer.WriteElementString("AccountName", contact.AccountName);
			   		if (!contact.AssistantName.Equals("")) writer.WriteElementString("AssistantName", contact.AssistantName);
			   		
			   		// Dates are compared by their culture-formatted short string. A date whose
			   		// short string equals that of DateTime.MinValue counts as unset and is
			   		// omitted. For example, under a culture with a day.month.year short format, 8
			   		// September 2009 is written as 08.09.2009, and the import parses it back with
			   		// the current culture.
			   		if (!contact.Anniversary.ToShortDateString().Equals(DateTime.MinValue.ToShortDateString()))
			   			writer.WriteElementString("Anniversary", contact.Anniversary.ToShortDateString());
			   		
			   		// Fields follow in property-name order. The import does not depend on the
			   		// order of anything after FileAsPO, because it dispatches each element by its
			   		// name.
			   		if (!contact.AssistantTelephoneNumber.Equals("")) writer.WriteElementString("AssistantTelephoneNumber", contact.AssistantTelephoneNumber);
			   		
			   		// Birthday uses the same short-date test as Anniversary. The time of day is
			   		// not written, so an imported date comes back with a midnight time.
			   		if (!contact.Birthday.ToShortDateString().Equals(DateTime.MinValue.ToShortDateString()))
			   			writer.WriteElementString("Birthday", contact.Birthday.ToShortDateString());
			   		
			   		// Body can contain line breaks and characters such as < and &.
			   		// WriteElementString escapes them, so the text is stored as element content
			   		// and not as markup.
			   		if (!contact.Body.Equals("")) writer.WriteElementString("Body", contact.Body);
			   		if (!contact.Business2TelephoneNumber.Equals("")) writer.WriteElementString("Business2TelephoneNumber", contact.Business2TelephoneNumber);
			   		// Each part of each address type gets its own element, so the import can set
			   		// or confirm every part separately.
			   		if (!contact.BusinessAddressCity.Equals("")) writer.WriteElementString("BusinessAddressCity", contact.BusinessAddressCity);
			   		if (!contact.BusinessAddressCountry.Equals("")) writer.WriteElementString("BusinessAddressCountry", contact.BusinessAddressCountry);
			   		if (!contact.BusinessAddressPostalCode.Equals("")) writer.WriteElementString("BusinessAddressPostalCode", contact.BusinessAddressPostalCode);
			   		if (!contact.BusinessAddressState.Equals("")) writer.WriteElementString("BusinessAddressState", contact.BusinessAddressState);
			   		if (!contact.BusinessAddressStreet.Equals("")) writer.WriteElementString("BusinessAddressStreet", contact.BusinessAddressStreet);
			   		if (!contact.BusinessFaxNumber.Equals("")) writer.WriteElementString("BusinessFaxNumber", contact.BusinessFaxNumber);
			   		if (!contact.BusinessTelephoneNumber.Equals("")) writer.WriteElementString("BusinessTelephoneNumber", contact.BusinessTelephoneNumber);
			   		if (!contact.CarTelephoneNumber.Equals("")) writer.WriteElementString("CarTelephoneNumber", contact.CarTelephoneNumber);
			   		// Categories is exported as the single string the store holds. It is not split
			   		// into separate elements.
			   		if (!contact.Categories.Equals("")) writer.WriteElementString("Categories", contact.Categories);
			   		if (!contact.Children.Equals("")) writer.WriteElementString("Children", contact.Children);
			   		if (!contact.CompanyName.Equals("")) writer.WriteElementString("CompanyName", contact.CompanyName);
			   		if (!contact.CompanyTelephoneNumber.Equals("")) writer.WriteElementString("CompanyTelephoneNumber", contact.CompanyTelephoneNumber);
			   		if (!contact.CustomerId.Equals("")) writer.WriteElementString("CustomerId", contact.CustomerId);
			   		if (!contact.Department.Equals("")) writer.WriteElementString("Department", contact.Department);
			   		// The three email slots are written separately, so each one maps back to its
			   		// own property on import.
			   		if (!contact.Email1Address.Equals("")) writer.WriteElementString("Email1Address", contact.Email1Address);
			   		if (!contact.Email2Address.Equals("")) writer.WriteElementString("Email2Address", contact.Email2Address);
			   		if (!contact.Email3Address.Equals("")) writer.WriteElementString("Email3Address", contact.Email3Address);
			   		// FileAs is written a second time here when it is not empty. On import the
			   		// first FileAsPO is read as the lookup key, and this second element reaches
			   		// the default branch of both property switches, where it is read and ignored.
			   		if (!contact.FileAs.Equals("")) writer.WriteElementString("FileAsPO", contact.FileAs);
			   		if (!contact.FirstName.Equals("")) writer.WriteElementString("FirstName", contact.FirstName);
			   		if (!contact.GovernmentId.Equals("")) writer.WriteElementString("GovernmentId", contact.GovernmentId);
			   		if (!contact.Home2TelephoneNumber.Equals("")) writer.WriteElementString("Home2TelephoneNumber", contact.Home2TelephoneNumber);
			   		if (!contact.HomeAddressCity.Equals("")) writer.WriteElementString("HomeAddressCity", contact.HomeAddressCity);
			   		if (!contact.HomeAddressCountry.Equals("")) writer.WriteElementString("HomeAddressCountry", contact.HomeAddressCountry);
			   		if (!contact.HomeAddressPostalCode.Equals("")) writer.WriteElementString("HomeAddressPostalCode", contact.HomeAddressPostalCode);
			   		if (!contact.HomeAddressState.Equals("")) writer.WriteElementString("HomeAddressState", contact.HomeAddressState);
			   		if (!contact.HomeAddressStreet.Equals("")) writer.WriteElementString("HomeAddressStreet", contact.HomeAddressStreet);
			   		if (!contact.HomeFaxNumber.Equals("")) writer.WriteElementString("HomeFaxNumber", contact.HomeFaxNumber);
			   		if (!contact.HomeTelephoneNumber.Equals("")) writer.WriteElementString("HomeTelephoneNumber", contact.HomeTelephoneNumber);
			   		if (!contact.IM1Address.Equals("")) writer.WriteElementString("IM1Address", contact.IM1Address);
			   		if (!contact.IM2Address.Equals("")) writer.WriteElementString("IM2Address", contact.IM2Address);
			   		if (!contact.IM3Address.Equals("")) writer.WriteElementString("IM3Address", contact.IM3Address);
			   		if (!contact.JobTitle.Equals("")) writer.WriteElementString("JobTitle", contact.JobTitle);
			   		if (!contact.LastName.Equals("")) writer.WriteElementString("LastName", contact.LastName);
			   		if (!contact.Manager.Equals("")) writer.WriteElementString("Manager", contact.Manager);
			   		if (!contact.MiddleName.Equals("")) writer.WriteElementString("MiddleName", contact.MiddleName);
			   		if (!contact.MobileTelephoneNumber.Equals("")) writer.WriteElementString("MobileTelephoneNumber", contact.MobileTelephoneNumber);
			   		if (!contact.Nickname.Equals("")) writer.WriteElementString("Nickname", contact.Nickname);
			   		if (!contact.OfficeLocation.Equals("")) writer.WriteElementString("OfficeLocation", contact.OfficeLocation);
			   		if (!contact.OtherAddressCity.Equals("")) writer.WriteElementString("OtherAddressCity", contact.OtherAddressCity);
			   		if (!contact.OtherAddressCountry.Equals("")) writer.WriteElementString("OtherAddressCountry", contact.OtherAddressCountry);
			   		if (!contact.OtherAddressPostalCode.Equals("")) writer.WriteElementString("OtherAddressPostalCode", contact.OtherAddressPostalCode);
			   		if (!contact.OtherAddressState.Equals("")) writer.WriteElementString("OtherAddressState", contact.OtherAddressState);
			   		if (!contact.OtherAddressStreet.Equals("")) writer.WriteElementString("OtherAddressStreet", contact.OtherAddressStreet);
			   		if (!contact.PagerNumber.Equals("")) writer.WriteElementString("PagerNumber", contact.PagerNumber);
			   		if (!contact.RadioTelephoneNumber.Equals("")) writer.WriteElementString("RadioTelephoneNumber", contact.RadioTelephoneNumber);
			   		if (!contact.Spouse.Equals("")) writer.WriteElementString("Spouse", contact.Spouse);
			   		if (!contact.Suffix.Equals("")) writer.WriteElementString("Suffix", contact.Suffix);
			   		if (!contact.Title.Equals("")) writer.WriteElementString("Title", contact.Title);
			   		// WebPage is checked for null, not for the empty string, and is written
			   		// through ToString. Neither import switch has a WebPage case, so on import
			   		// this element is read but never applied to a contact.
			   		if (null != contact.WebPage) {
			   			writer.WriteElementString("WebPage", contact.WebPage.ToString());
			   		}
			   		
			   		// </ Contact >
			   		writer.WriteEndElement();
			   	}
				
				// Closes the Contacts root opened before the loop.
				writer.WriteEndElement();
				// Flush pushes buffered output to the file, and Close releases it. Until the
				// writer is closed, the file on disk may lack its closing tags.
				writer.Flush();
				writer.Close();
				
				// Releases the contact store session, after the file has been completed.
				outlook.Dispose();
				// This text is set only on the path where the export ran. A cancelled dialog
				// leaves the previous text.
				statusBar1.Text = "Export2xml completed. Select Action.";
				statusBar1.Update();
			}		   			
		}

		/// <summary>
		/// Removes every contact from the device store after the user confirms. The question
		/// defaults to No. On Yes, a short-lived session empties the store with one Clear call, and
		/// no backup or log is written first.
		/// </summary>
		void buttonDeleteAll_Click(object sender, System.EventArgs e)
		{
			// Button2 is the default, which selects No, so confirming the box without choosing
			// deletes nothing.
			DialogResult answer = MessageBox.Show("Are you really sure you want to delete all contacts data?", 
			                                  "Delete all contacts data?", 
			                                  MessageBoxButtons.YesNo, 
			                                  MessageBoxIcon.Exclamation,
			                                  MessageBoxDefaultButton.Button2);
			// Only Yes goes ahead. No leaves the store and the status bar as they were.
			if (answer.Equals(DialogResult.Yes)) {
				// Painted before Clear runs, because Clear blocks the UI thread until it finishes.
				statusBar1.Text = "Import started.";
				statusBar1.Update();
				OutlookSession outlook = new OutlookSession();   
				// Clear empties the whole contact collection of the store in one call, with no
				// per-contact confirmation.
				outlook.Contacts.Items.Clear();
				// The session is closed right after clearing. A later import or export opens a new
				// one.
				outlook.Dispose();
				statusBar1.Text = "Delete All completed. Select action.";
				statusBar1.Update();
			}
		}
		
		/// <summary>
		/// Imports an XML file in the export's format into the device store. Each Contact element
		/// is matched to a device contact by its FileAsPO value: unmatched ones are created and
		/// filled field by field, and for matched ones the user confirms each differing field.
		/// Differences and unparsable dates go to import_log.txt in the Personal folder. Each
		/// contact is saved with Update as soon as its closing tag has been read, so contacts
		/// already processed stay saved if a later one fails.
		/// </summary>
		void buttonImport3_Click(object sender, System.EventArgs e)
		{
			// init
			OpenFileDialog dialog = new OpenFileDialog();
			// Only .xml files are listed. The chosen file must start with a Contacts root holding
			// Contact elements whose first child is FileAsPO.
			dialog.Filter = "xml files | *.xml";
			// A cancelled dialog ends the handler before the reader, the log file or the session
			// is created.
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// init
				statusBar1.Text = "Import started.";
				// Painted before the blocking work starts. The text stays the same until the end,
				// while field dialogs may appear in between.
				statusBar1.Update();
				// Declared outside both branches because either branch assigns it, and the single
				// Update call after the field loop saves whichever contact was chosen.
				Contact contact;
				
				// These settings let the reader treat the export's indented output as a plain
				// sequence of tags.
				XmlReaderSettings settings = new XmlReaderSettings();
				// Fragment conformance lets the reader accept input that is not a single
				// well-formed document, such as one with more than one top-level element. The
				// parsing below still requires the Contacts and Contact structure.
				settings.ConformanceLevel = ConformanceLevel.Fragment;
				// Dropping whitespace nodes keeps the export's indentation from being read as
				// content between elements, so IsStartElement and the Read calls land on tags.
				settings.IgnoreWhitespace = true;
				// Comments are dropped, so comments between field elements in an edited file do
				// not stop the field loops.
				settings.IgnoreComments = true;
				// Opens the file for forward-only reading. Every read below moves this one cursor,
				// so the order of the read calls must follow the file's nesting exactly.
				XmlReader reader = XmlReader.Create(dialog.FileName, settings);
            	
				// The log goes to the Personal special folder. The file name is joined with a
				// backslash, the Windows path separator.
				string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				// CreateText replaces any earlier log, so each import starts with an empty log
				// file.
				StreamWriter sw = File.CreateText(path + @"\import_log.txt");
				
				// init outlook database connection
				OutlookSession outlook = new OutlookSession();
				// The first log line records the start time in the current culture's format. Each
				// later line starts with the FileAs value of the contact it concerns.
				sw.WriteLine("Import started on " + DateTime.Now.ToString());

				// <Contacts>
				reader.Read();
				// ReadStartElement first moves past non-content nodes such as an XML declaration,
				// then requires the element to be named Contacts and steps inside it. Any other
				// name throws XmlException before any contact is touched.
				reader.ReadStartElement("Contacts");
				// The lookup key of the contact currently being read.
				String fileAs;
				// Each pass handles one Contact element. IsStartElement skips to the next content
				// node and returns false at the closing Contacts tag, which ends the loop. The
				// body reads the Contact start tag, the FileAsPO key, every field element and the
				// Contact end tag, then saves the contact with Update. That leaves the cursor on
				// the next Contact or on the closing root when the test runs again.
				while (reader.IsStartElement()) {
					// <Contact>
					reader.ReadStartElement("Contact");
					
					// <FileAsPO>
	           		fileAs = reader.ReadElementContentAsString("FileAsPO", "");
	           		
	           		// check if contact is not already in database
					PropertyDescriptor pdGetFilter = TypeDescriptor.GetProperties(typeof(Microsoft.WindowsMobile.PocketOutlook.Contact))["FileAs"];
					// The property descriptor on the line above tells Find which Contact property
					// to compare. Find returns the index of a contact whose FileAs equals the key,
					// or -1 if there is none. When several device contacts match, only the one at
					// the returned index is compared and updated.
					int index = outlook.Contacts.Items.Find(pdGetFilter, fileAs);
	           		// Example: a file contact with FileAsPO "Example Contact" and no device
	           		// contact filed under that name takes this branch and is created. If the
	           		// device already has such a contact, the else branch compares it field by
	           		// field instead.
	           		if (index == -1) {
	           			// is new, add entry
			           	contact = outlook.Contacts.Items.AddNew();
			           	// FileAs must be set here because neither property switch has a FileAs
			           	// case. Without this line the new contact would not carry the key read
			           	// above.
			           	contact.FileAs = fileAs;

			           	// puts all available props of contact into new entry
		           		while ( reader.IsStartElement() ) {
		           			// The element name is saved before reading, because after
		           			// ReadStartElement the cursor is on the text and Name no longer
		           			// returns the field name.
		           			string name = reader.Name;
		           			
		           			// condition – nur wenn nicht empty
		           			if ( reader.IsEmptyElement ) {
		           				// An element written as <Name/> has no content. Read steps past
		           				// it, the setter is never called, and the field keeps its default
		           				// value.
		           				reader.Read();
		           			} else {
		           				// For <Name>text</Name>, ReadStartElement enters the element,
		           				// ReadContentAsString collects its text and ReadEndElement reads
		           				// the closing tag. An element written as <Name></Name> is not
		           				// empty in the IsEmptyElement sense, so it reaches the setter with
		           				// the empty string.
		           				reader.ReadStartElement();
				           		string val = reader.ReadContentAsString();
				           		reader.ReadEndElement();
				           		// The setter ignores names it does not know through its default
				           		// case, so extra elements such as WebPage do not stop the import.
				           		SetContactProperty( contact, name, val, sw );
		           			}
		           		}
	           		} else {
	           			// already existing, get contact by index
	           			contact = outlook.Contacts.Items[index];
	           			// cycle through all props of existing contact
		           		while ( reader.IsStartElement() ) {
		           			// Same field loop as for a new contact, but each value goes through
		           			// the comparing setter, which may show one dialog per field.
		           			string name = reader.Name;
		           			
		           			// condition – nur wenn nicht empty
		           			if ( reader.IsEmptyElement ) {
		           				// Empty elements are skipped here too, so an element written as
		           				// <Name/> never clears a value already on the device.
		           				reader.Read();
		           			} else {
		           				// Reads one field's text exactly as the new-contact loop does.
		           				reader.ReadStartElement();
				           		string val = reader.ReadContentAsString();
				           		reader.ReadEndElement();
				           		// Passes the log writer so that each conflicting field of the
				           		// existing contact is logged and put to the user before the
				           		// contact is saved.
				           		this.SetExistingContactProperty( contact, name, val, sw );
		           			}
		           		}
	           		}
					
		           	// </Contact>
			        reader.ReadEndElement();
			          // save
					contact.Update();
				}
				// </Contacts>
				reader.ReadEndElement();
				// Closes the input file after the closing Contacts tag has been read. Each contact
				// was already saved by its own Update call.
				reader.Close();
				
				// Closing the writer flushes the buffered log lines to import_log.txt.
				sw.Close();
				// Releases the store session used for every lookup, creation and update in this
				// import.
				outlook.Dispose();
				// Reached only if the whole file was read without an exception.
				statusBar1.Text = "Import completed. Select Action";
				statusBar1.Update();
			}			
		}
		
		/// <summary>
		/// Compares one field from the file with the existing contact c. If the name is known and
		/// the device value differs from the file value (ordinal, case-sensitive for text), it
		/// writes a log line, asks the user with Yes as the default button, assigns the file value
		/// only on Yes, and repaints the form. Equal values and unknown names produce no log line
		/// and no dialog. The assignment is not saved here; the caller's Update after the Contact
		/// end tag saves it.
		/// </summary>
		void SetExistingContactProperty(Microsoft.WindowsMobile.PocketOutlook.Contact c, string name, string value, StreamWriter sw) {
				// The user's answer for the current field. Only the case that sets it reads it.
				DialogResult result;
					// set value in contact
					switch (name)
					{
					// Example: device AccountName "alpha", file value "Alpha". The comparison is
					// case-sensitive, so they differ. The log gets "key: in PO: alpha in file:
					// Alpha", the dialog asks, and Yes stores "Alpha".
					case "AccountName":
						if ( ! c.AccountName.Equals(value) ) {
							// Log line format shared by all cases: the FileAs value, the device
							// value after "in PO:", and the file value after "in file:". The
							// difference is logged whatever the user answers.
							sw.WriteLine(c.FileAs + ": in PO: " + c.AccountName + " in file: " + value);
							// Button1 makes Yes the default, so confirming the box without
							// choosing takes the value from the file.
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  AccountName in device is " + 
							                         c.AccountName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							// On No the device keeps its value, and the log line above still
							// records the conflict.
							if (result.Equals(DialogResult.Yes)) {
								c.AccountName = value;
							}
							// Refresh repaints the form right after the modal box closes, before
							// the import continues to block the UI thread.
							Refresh();
						}
						break;
					// The device date's short string is compared with the raw file text, so a file
					// written under the same culture matches exactly. Under a different culture,
					// for example month/day/year against day.month.year, the same date reads as
					// different and the dialog appears.
					case "Anniversary":
						if (! c.Anniversary.ToShortDateString().Equals(value) ) {
							// The log and the dialog show the device date through DateTime's
							// default ToString, which includes the time. The file side shows only
							// what the file holds.
							sw.WriteLine(c.FileAs + ": in PO: " + c.Anniversary + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Anniversary in device is " + 
							                         c.Anniversary + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								// !!! formatting du dateTime je nach Sprachversion differend: 
								// jetzt: 08.09.2009 00:00:00
								// auf dem HTC: 08/09/2009
								try{
									// Parses with the current culture's format. Text that does not
									// match raises FormatException, which is logged, and the
									// anniversary is left unchanged even though the user chose
									// Yes.
									c.Anniversary = DateTime.Parse(value, DateTimeFormatInfo.CurrentInfo);
								} catch (FormatException e) {
									sw.WriteLine(c.FileAs + ": wrong date format: " + value);
								}
							}
							Refresh();
						}
						break;
					// From here on, each case repeats the AccountName pattern for one property:
					// compare, log, ask, assign on Yes, repaint.
					case "AssistantName":
						if (! c.AssistantName.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.AssistantName + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  AssistantName in device is " + 
							                         c.AssistantName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.AssistantName = value;
							}
							Refresh();
						}
						break;
					case "AssistantTelephoneNumber":
						if (! c.AssistantTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.AssistantTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  AssistantTelephoneNumber in device is " + 
							                         c.AssistantTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.AssistantTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					// Birthday works like Anniversary: short-date comparison, the full date and
					// time in the log and dialog, and a culture-dependent parse whose
					// FormatException is logged.
					case "Birthday":
						if (! c.Birthday.ToShortDateString().Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Birthday + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Birthday in device is " + 
							                         c.Birthday + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								try {
									// A date the user accepted but that fails to parse leaves the
									// device birthday as it was. Only the log shows this.
									c.Birthday = DateTime.Parse(value, DateTimeFormatInfo.CurrentInfo);
								} catch (FormatException e) {
									sw.WriteLine(c.FileAs + ": wrong date format: " + value);
								}
							}
							Refresh();
						}
						break;
					// The whole Body text goes into both the log line and the dialog, so a long
					// note produces a long message box and a long log line.
					case "Body":
						if (! c.Body.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Body + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Body in device is " + 
							                         c.Body + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Body = value;
							}
							Refresh();
						}
						break;
					case "Business2TelephoneNumber":
						if (! c.Business2TelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Business2TelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Business2TelephoneNumber in device is " + 
							                         c.Business2TelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Business2TelephoneNumber = value;
							}
							Refresh();
						}
						break;
					// Each address part is confirmed on its own. Accepting a new city but
					// rejecting a new street leaves the device with a mix of old and new address
					// parts.
					case "BusinessAddressCity":
						if (! c.BusinessAddressCity.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessAddressCity + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessAddressCity in device is " + 
							                         c.BusinessAddressCity + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessAddressCity = value;
							}
							Refresh();
						}
						break;
					case "BusinessAddressCountry":
						if (! c.BusinessAddressCountry.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessAddressCountry + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessAddressCountry in device is " + 
							                         c.BusinessAddressCountry + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessAddressCountry = value;
							}
							Refresh();
						}
						break;
					case "BusinessAddressPostalCode":
						if (! c.BusinessAddressPostalCode.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessAddressPostalCode + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessAddressPostalCode in device is " + 
							                         c.BusinessAddressPostalCode + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessAddressPostalCode = value;
							}
							Refresh();
						}
						break;
					case "BusinessAddressState":
						if (! c.BusinessAddressState.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessAddressState + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessAddressState in device is " + 
							                         c.BusinessAddressState + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessAddressState = value;
							}
							Refresh();
						}
						break;
					case "BusinessAddressStreet":
						if (! c.BusinessAddressStreet.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessAddressStreet + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessAddressStreet in device is " + 
							                         c.BusinessAddressStreet + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessAddressStreet = value;
							}
							Refresh();
						}
						break;
					case "BusinessFaxNumber":
						if (! c.BusinessFaxNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessFaxNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessFaxNumber in device is " + 
							                         c.BusinessFaxNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessFaxNumber = value;
							}
							Refresh();
						}
						break;
					case "BusinessTelephoneNumber":
						if (! c.BusinessTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.BusinessTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  BusinessTelephoneNumber in device is " + 
							                         c.BusinessTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.BusinessTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "CarTelephoneNumber":
						if (! c.CarTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.CarTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  CarTelephoneNumber in device is " + 
							                         c.CarTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.CarTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					// Categories is compared as one string, so the same categories listed in a
					// different order count as a difference.
					case "Categories":
						if (! c.Categories.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Categories + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Categories in device is " + 
							                         c.Categories + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Categories = value;
							}
							Refresh();
						}
						break;
					case "Children":
						if (! c.Children.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Children + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Children in device is " + 
							                         c.Children + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Children = value;
							}
							Refresh();
						}
						break;
					case "CompanyName":
						if (! c.CompanyName.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.CompanyName + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  CompanyName in device is " + 
							                         c.CompanyName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.CompanyName = value;
							}
							Refresh();
						}
						break;
					case "CompanyTelephoneNumber":
						if (! c.CompanyTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.CompanyTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  CompanyTelephoneNumber in device is " + 
							                         c.CompanyTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.CompanyTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "CustomerId":
						if (! c.CustomerId.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.CustomerId + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  CustomerId in device is " + 
							                         c.CustomerId + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.CustomerId = value;
							}
							Refresh();
						}
						break;
					case "Department":
						if (! c.Department.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Department + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Department in device is " + 
							                         c.Department + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Department = value;
							}
							Refresh();
						}
						break;
					// Email addresses are compared case-sensitively like every text field, so a
					// change only in letter case still prompts the user.
					case "Email1Address":
						if (! c.Email1Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Email1Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Email1Address in device is " + 
							                         c.Email1Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Email1Address = value;
							}
							Refresh();
						}
						break;
					case "Email2Address":
						if (! c.Email2Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Email2Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Email2Address in device is " + 
							                         c.Email2Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Email2Address = value;
							}
							Refresh();
						}
						break;
					case "Email3Address":
						if (! c.Email3Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Email3Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Email3Address in device is " + 
							                         c.Email3Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Email3Address = value;
							}
							Refresh();
						}
						break;
					// The lookup key is FileAs, so a first name that differs here is treated as a
					// conflict on the same contact, not as a different contact.
					case "FirstName":
						if (! c.FirstName.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.FirstName + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  FirstName in device is " + 
							                         c.FirstName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.FirstName = value;
							}
							Refresh();
						}
						break;
					case "GovernmentId":
						if (! c.GovernmentId.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.GovernmentId + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  GovernmentId in device is " + 
							                         c.GovernmentId + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.GovernmentId = value;
							}
							Refresh();
						}
						break;
					case "Home2TelephoneNumber":
						if (! c.Home2TelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Home2TelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Home2TelephoneNumber in device is " + 
							                         c.Home2TelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Home2TelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "HomeAddressCity":
						if (! c.HomeAddressCity.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeAddressCity + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeAddressCity in device is " + 
							                         c.HomeAddressCity + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeAddressCity = value;
							}
							Refresh();
						}
						break;
					case "HomeAddressCountry":
						if (! c.HomeAddressCountry.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeAddressCountry + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeAddressCountry in device is " + 
							                         c.HomeAddressCountry + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeAddressCountry = value;
							}
							Refresh();
						}
						break;
					case "HomeAddressPostalCode":
						if (! c.HomeAddressPostalCode.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeAddressPostalCode + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeAddressPostalCode in device is " + 
							                         c.HomeAddressPostalCode + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeAddressPostalCode = value;
							}
							Refresh();
						}
						break;
					case "HomeAddressState":
						if (! c.HomeAddressState.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeAddressState + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeAddressState in device is " + 
							                         c.HomeAddressState + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeAddressState = value;
							}
							Refresh();
						}
						break;
					case "HomeAddressStreet":
						if (! c.HomeAddressStreet.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeAddressStreet + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeAddressStreet in device is " + 
							                         c.HomeAddressStreet + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeAddressStreet = value;
							}
							Refresh();
						}
						break;
					case "HomeFaxNumber":
						if (! c.HomeFaxNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeFaxNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeFaxNumber in device is " + 
							                         c.HomeFaxNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeFaxNumber = value;
							}
							Refresh();
						}
						break;
					case "HomeTelephoneNumber":
						if (! c.HomeTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.HomeTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  HomeTelephoneNumber in device is " + 
							                         c.HomeTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.HomeTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "IM1Address":
						if (! c.IM1Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.IM1Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  IM1Address in device is " + 
							                         c.IM1Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.IM1Address = value;
							}
							Refresh();
						}
						break;
					case "IM2Address":
						if (! c.IM2Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.IM2Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  IM2Address in device is " + 
							                         c.IM2Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.IM2Address = value;
							}
							Refresh();
						}
						break;
					case "IM3Address":
						if (! c.IM3Address.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.IM3Address + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  IM3Address in device is " + 
							                         c.IM3Address + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.IM3Address = value;
							}
							Refresh();
						}
						break;
					case "JobTitle":
						if (! c.JobTitle.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.JobTitle + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  JobTitle in device is " + 
							                         c.JobTitle + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.JobTitle = value;
							}
							Refresh();
						}
						break;
					case "LastName":
						if (! c.LastName.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.LastName + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  LastName in device is " + 
							                         c.LastName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.LastName = value;
							}
							Refresh();
						}
						break;
					case "Manager":
						if (! c.Manager.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Manager + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Manager in device is " + 
							                         c.Manager + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Manager = value;
							}
							Refresh();
						}
						break;
					case "MiddleName":
						if (! c.MiddleName.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.MiddleName + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  MiddleName in device is " + 
							                         c.MiddleName + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.MiddleName = value;
							}
							Refresh();
						}
						break;
					// Phone numbers are compared as plain text, so the same number written with
					// different spacing or punctuation counts as a difference.
					case "MobileTelephoneNumber":
						if (! c.MobileTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.MobileTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  MobileTelephoneNumber in device is " + 
							                         c.MobileTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.MobileTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "Nickname":
						if (! c.Nickname.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Nickname + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Nickname in device is " + 
							                         c.Nickname + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Nickname = value;
							}
							Refresh();
						}
						break;
					case "OfficeLocation":
						if (! c.OfficeLocation.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OfficeLocation + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OfficeLocation in device is " + 
							                         c.OfficeLocation + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OfficeLocation = value;
							}
							Refresh();
						}
						break;
					case "OtherAddressCity":
						if (! c.OtherAddressCity.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OtherAddressCity + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OtherAddressCity in device is " + 
							                         c.OtherAddressCity + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OtherAddressCity = value;
							}
							Refresh();
						}
						break;
					case "OtherAddressCountry":
						if (! c.OtherAddressCountry.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OtherAddressCountry + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OtherAddressCountry in device is " + 
							                         c.OtherAddressCountry + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OtherAddressCountry = value;
							}
							Refresh();
						}
						break;
					case "OtherAddressPostalCode":
						if (! c.OtherAddressPostalCode.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OtherAddressPostalCode + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OtherAddressPostalCode in device is " + 
							                         c.OtherAddressPostalCode + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OtherAddressPostalCode = value;
							}
							Refresh();
						}
						break;
					case "OtherAddressState":
						if (! c.OtherAddressState.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OtherAddressState + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OtherAddressState in device is " + 
							                         c.OtherAddressState + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OtherAddressState = value;
							}
							Refresh();
						}
						break;
					case "OtherAddressStreet":
						if (! c.OtherAddressStreet.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.OtherAddressStreet + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  OtherAddressStreet in device is " + 
							                         c.OtherAddressStreet + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.OtherAddressStreet = value;
							}
							Refresh();
						}
						break;
					case "PagerNumber":
						if (! c.PagerNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.PagerNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  PagerNumber in device is " + 
							                         c.PagerNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.PagerNumber = value;
							}
							Refresh();
						}
						break;
					case "RadioTelephoneNumber":
						if (! c.RadioTelephoneNumber.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.RadioTelephoneNumber + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  RadioTelephoneNumber in device is " + 
							                         c.RadioTelephoneNumber + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.RadioTelephoneNumber = value;
							}
							Refresh();
						}
						break;
					case "Spouse":
						if (! c.Spouse.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Spouse + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Spouse in device is " + 
							                         c.Spouse + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Spouse = value;
							}
							Refresh();
						}
						break;
					case "Suffix":
						if (! c.Suffix.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Suffix + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Suffix in device is " + 
							                         c.Suffix + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Suffix = value;
							}
							Refresh();
						}
						break;
					case "Title":
						if (! c.Title.Equals(value) ) {
							sw.WriteLine(c.FileAs + ": in PO: " + c.Title + " in file: " + value);
							result = MessageBox.Show("Entry " + c.FileAs + " already exists.  Title in device is " + 
							                         c.Title + ", but in imported file " + value + ". Do you want to " +
							                         "update data on device?", 
							                    "Update device data?", 
							                    MessageBoxButtons.YesNo, 
							                    MessageBoxIcon.Question,
							                    MessageBoxDefaultButton.Button1);
							if (result.Equals(DialogResult.Yes)) {
								c.Title = value;
							}
							Refresh();
						}
						break;
					// Names without a case here, such as FileAsPO and WebPage, are dropped without
					// a log line or dialog.
					default:
						break;
					}				
		}

		/// <summary>
		/// Assigns one field of a newly created contact from the file text, without comparing or
		/// asking. Text properties take the value as it is, including the empty string. The two
		/// dates are parsed with DateTime.Parse, and a FormatException is logged while the date
		/// stays unset. Unknown names fall to the default case and are ignored. FileAs has no case
		/// because the caller sets it before the field loop.
		/// </summary>
		void SetContactProperty(Microsoft.WindowsMobile.PocketOutlook.Contact c, string name, string value, StreamWriter sw) {
					// set value in contact
					switch (name)
					{
					case "AccountName":
						c.AccountName = value;
						break;
					case "Anniversary":
						try {
							// Parse without a format provider still uses the current culture, so
							// it reads what the export wrote on a device with the same culture
							// settings.
							c.Anniversary = DateTime.Parse(value);
						} catch (FormatException e) {
							// Only the bad date is logged. The contact is still saved with its
							// other fields.
							sw.WriteLine(c.FileAs + ": wrong date format: " + value);
						}
						break;
					case "AssistantName":
						c.AssistantName = value;
						break;
					case "AssistantTelephoneNumber":
						c.AssistantTelephoneNumber = value;
						break;
					case "Birthday":
						try {
							// Same parse and logging as Anniversary. An element with an empty date
							// text fails to parse and is logged here.
							c.Birthday = DateTime.Parse(value);
						} catch (FormatException e) {
							sw.WriteLine(c.FileAs + ": wrong date format: " + value);
						}
						break;
					case "Body":
						// Body is assigned the text exactly as ReadContentAsString returned it.
						c.Body = value;
						break;
					case "Business2TelephoneNumber":
						c.Business2TelephoneNumber = value;
						break;
					case "BusinessAddressCity":
						c.BusinessAddressCity = value;
						break;
					case "BusinessAddressCountry":
						c.BusinessAddressCountry = value;
						break;
					case "BusinessAddressPostalCode":
						c.BusinessAddressPostalCode = value;
						break;
					case "BusinessAddressState":
						c.BusinessAddressState = value;
						break;
					case "BusinessAddressStreet":
						c.BusinessAddressStreet = value;
						break;
					case "BusinessFaxNumber":
						c.BusinessFaxNumber = value;
						break;
					case "BusinessTelephoneNumber":
						c.BusinessTelephoneNumber = value;
						break;
					case "CarTelephoneNumber":
						c.CarTelephoneNumber = value;
						break;
					case "Categories":
						c.Categories = value;
						break;
					case "Children":
						c.Children = value;
						break;
					case "CompanyName":
						c.CompanyName = value;
						break;
					case "CompanyTelephoneNumber":
						c.CompanyTelephoneNumber = value;
						break;
					case "CustomerId":
						c.CustomerId = value;
						break;
					case "Department":
						c.Department = value;
						break;
					case "Email1Address":
						c.Email1Address = value;
						break;
					case "Email2Address":
						c.Email2Address = value;
						break;
					case "Email3Address":
						c.Email3Address = value;
						break;
					case "FirstName":
						c.FirstName = value;
						break;
					case "GovernmentId":
						c.GovernmentId = value;
						break;
					case "Home2TelephoneNumber":
						c.Home2TelephoneNumber = value;
						break;
					case "HomeAddressCity":
						c.HomeAddressCity = value;
						break;
					case "HomeAddressCountry":
						c.HomeAddressCountry = value;
						break;
					case "HomeAddressPostalCode":
						c.HomeAddressPostalCode = value;
						break;
					case "HomeAddressState":
						c.HomeAddressState = value;
						break;
					case "HomeAddressStreet":
						c.HomeAddressStreet = value;
						break;
					case "HomeFaxNumber":
						c.HomeFaxNumber = value;
						break;
					case "HomeTelephoneNumber":
						c.HomeTelephoneNumber = value;
						break;
					case "IM1Address":
						c.IM1Address = value;
						break;
					case "IM2Address":
						c.IM2Address = value;
						break;
					case "IM3Address":
						c.IM3Address = value;
						break;
					case "JobTitle":
						c.JobTitle = value;
						break;
					case "LastName":
						c.LastName = value;
						break;
					case "Manager":
						c.Manager = value;
						break;
					case "MiddleName":
						c.MiddleName = value;
						break;
					case "MobileTelephoneNumber":
						c.MobileTelephoneNumber = value;
						break;
					case "Nickname":
						c.Nickname = value;
						break;
					case "OfficeLocation":
						c.OfficeLocation = value;
						break;
					case "OtherAddressCity":
						c.OtherAddressCity = value;
						break;
					case "OtherAddressCountry":
						c.OtherAddressCountry = value;
						break;
					case "OtherAddressPostalCode":
						c.OtherAddressPostalCode = value;
						break;
					case "OtherAddressState":
						c.OtherAddressState = value;
						break;
					case "OtherAddressStreet":
						c.OtherAddressStreet = value;
						break;
					case "PagerNumber":
						c.PagerNumber = value;
						break;
					case "RadioTelephoneNumber":
						c.RadioTelephoneNumber = value;
						break;
					case "Spouse":
						c.Spouse = value;
						break;
					case "Suffix":
						c.Suffix = value;
						break;
					case "Title":
						c.Title = value;
						break;
					// Unknown elements end here with no log entry, unlike bad dates, which are
					// logged.
					default:
						break;
					}
		}

		void label4_ParentChanged(object sender, System.EventArgs e)
		{
		
		}

				#region Windows Form Designer generated code
		private System.Windows.Forms.Button buttonExport2;
		private System.Windows.Forms.Label labelExport2;
		private System.Windows.Forms.Button buttonDeleteAll;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// The status line written by all three handlers. Each write is followed by Update so the
		/// text is painted at once.
		/// </summary>
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonImport3;
		/// <summary>
		/// Container for non-control components. InitializeComponent never fills it, so it stays
		/// null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases the component container when called with disposing true, then lets the base
		/// form dispose its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is false when called from a finalizer, where other managed objects must
			// not be touched.
			if(disposing)
			{
				if (components != null) { 
					components.Dispose(); 
				}
			}
			// Called in every case, so the base form always releases its own handles.
			base.Dispose(disposing);	
		}

		/// <summary>
		/// Creates the seven controls and reads their text, size and position from the form's
		/// resource file by control name with ApplyResources. It wires the three button Click
		/// events to the handlers above. SuspendLayout and ResumeLayout(false) batch the layout so
		/// it is not recalculated for each control added. AutoScaleMode.Dpi with a 96 DPI base
		/// scales the layout to the screen's DPI.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.buttonExport2 = new System.Windows.Forms.Button();
			this.labelExport2 = new System.Windows.Forms.Label();
			this.buttonDeleteAll = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonImport3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonExport2
			// 
			resources.ApplyResources(this.buttonExport2, "buttonExport2");
			this.buttonExport2.Name = "buttonExport2";
			this.buttonExport2.Click += new System.EventHandler(this.buttonExport2_Click);
			// 
			// labelExport2
			// 
			resources.ApplyResources(this.labelExport2, "labelExport2");
			this.labelExport2.Name = "labelExport2";
			// 
			// buttonDeleteAll
			// 
			resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
			this.buttonDeleteAll.Name = "buttonDeleteAll";
			this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// statusBar1
			// 
			resources.ApplyResources(this.statusBar1, "statusBar1");
			this.statusBar1.Name = "statusBar1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.label4.ParentChanged += new System.EventHandler(this.label4_ParentChanged);
			// 
			// buttonImport3
			// 
			resources.ApplyResources(this.buttonImport3, "buttonImport3");
			this.buttonImport3.Name = "buttonImport3";
			this.buttonImport3.Click += new System.EventHandler(this.buttonImport3_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label4);
			this.Controls.Add(this.buttonImport3);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonDeleteAll);
			this.Controls.Add(this.labelExport2);
			this.Controls.Add(this.buttonExport2);
			this.Name = "MainForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
