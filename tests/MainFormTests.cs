/*
 * Drives MainForm through its buttons and checks the results in the stub contact store and in the
 * exported or imported XML. Each test points POCKETOUTLOOK_STORE at its own temp file and seeds
 * contacts through fresh sessions. It then clicks a button while a timer answers the dialogs that
 * button opens, and reads the store back through a new session. The store path is a process-wide
 * environment variable and dialogs are found through Application.OpenForms, so the tests run one
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ExportContantsMobile50;
using Microsoft.WindowsMobile.PocketOutlook;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExportContantsMobile50.Tests
{
	public class MainFormTests : IDisposable
	{
		readonly MainForm form = new MainForm();
		/// <summary>
		/// Each test gets a fresh pair of temp paths, because xUnit makes a new instance per test:
		/// store holds the device contacts, and file holds the XML that is exported or imported.
		/// </summary>
		readonly string store = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-store.xml");
		readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		public MainFormTests()
		{
			// Every ContactCollection built after this reads and writes this test's store, because
			// the stub reads the variable in its field initializer.
			Environment.SetEnvironmentVariable("POCKETOUTLOOK_STORE", store);
			form.Show();
		}

		public void Dispose()
		{
			// Both deletes pass quietly when a test never created the file.
			form.Close();
			File.Delete(store);
			File.Delete(file);
		}

		/// <summary>
		/// Each call loads the store anew, appends one contact and writes the whole list back.
		/// Seeds therefore keep their call order, which the tests rely on when they index contacts.
		/// </summary>
		static void Seed(string fileAs, Action<Contact> set)
		{
			using (OutlookSession session = new OutlookSession()) {
				Contact contact = session.Contacts.Items.AddNew();
				contact.FileAs = fileAs;
				set(contact);
				contact.Update();
			}
		}

		/// <summary>
		/// A new session rereads the file, so this shows what the form saved, not anything held in
		/// memory.
		/// </summary>
		static List<Contact> Device()
		{
			using (OutlookSession session = new OutlookSession()) {
				return session.Contacts.Items.ToList();
			}
		}

		static IEnumerable<Control> All(Control parent)
		{
			// Depth-first: each control comes right before its own descendants.
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// Clicks a button of the form and answers its dialogs in order: a file dialog with a
		/// path, a message box with the text of the button to press.
		/// </summary>
		void Click(string button, params string[] answers)
		{
			Queue<string> queue = new Queue<string>(answers);
			Form answered = null;
			// The timer runs on the UI thread, so its ticks arrive while PerformClick is blocked
			// inside a modal dialog's message loop.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) => {
				// answered keeps a dialog that is still closing from taking a second answer.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f != answered && f.Visible);
				if (box == null || queue.Count == 0) return;
				answered = box;
				string answer = queue.Dequeue();
				// A plain DropDown ComboBox marks a file dialog. There the answer goes in as the
				// file name and Save or Open is pressed; otherwise the button whose text equals
				// the answer is pressed.
				ComboBox name = All(box).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
				if (name != null) name.Text = answer;
				All(box).OfType<Button>().First(b => name == null ? b.Text == answer : b.Text == "Save" || b.Text == "Open").PerformClick();
			};
			timer.Start();
			((Button)form.Controls[button]).PerformClick();
			timer.Stop();
			// Every answer must have been used, so a dialog that never appeared fails the test.
			Assert.Empty(queue);
		}

		string Log()
		{
			// The log lies outside the test's temp files and may hold text from earlier tests, so
			// the checks use Contains.
			return File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "import_log.txt"));
		}

		[Fact]
		public void StartShowsTheButtonsFromTheResources()
		{
			Assert.Equal(new[] { "Export", "Delete All", "Import" },
				new[] { "buttonExport2", "buttonDeleteAll", "buttonImport3" }.Select(n => form.Controls[n].Text));
		}

		[Fact]
		public void ExportWritesEveryContactKeyFirst()
		{
			DateTime birthday = new DateTime(1970, 5, 17);
			// John's other fields stay empty or MinValue. The asserts expect those to be left out
			// and the key to be written first as FileAsPO.
			Seed("Doe, John", c => { c.FirstName = "John"; c.Birthday = birthday; c.WebPage = new Uri("http://example.org/john"); });
			Seed("Roe, Ann", c => c.CompanyName = "Acme");

			Click("buttonExport2", file);

			XElement[] contacts = XDocument.Load(file).Root.Elements("Contact").ToArray();
			Assert.Equal(2, contacts.Length);
			XElement john = contacts[0];
			Assert.Equal("FileAsPO", john.Elements().First().Name);
			Assert.Equal("Doe, John", john.Element("FileAsPO").Value);
			Assert.Equal("John", john.Element("FirstName").Value);
			// The expected text follows the current culture's short date format.
			Assert.Equal(birthday.ToShortDateString(), john.Element("Birthday").Value);
			Assert.Equal("http://example.org/john", john.Element("WebPage").Value);
			Assert.Null(john.Element("CompanyName"));
			Assert.Null(john.Element("Anniversary"));
			Assert.Equal("Acme", contacts[1].Element("CompanyName").Value);
			Assert.Equal("Export2xml completed. Select Action.", form.Controls["statusBar1"].Text);
		}

		[Theory]
		[InlineData("Yes", 0)]
		[InlineData("No", 1)]
		public void DeleteAllEmptiesTheDeviceOnlyOnYes(string answer, int left)
		{
			Seed("Doe, John", c => { });

			Click("buttonDeleteAll", answer);

			Assert.Equal(left, Device().Count);
		}

		[Fact]
		public void ImportAddsANewKeyWithItsKnownFields()
		{
			// The file mixes an unknown element, an empty one, an unparsable date and a second
			// contact with an empty key. Both contacts are expected to be added in file order,
			// with Birthday left at MinValue and the bad date logged.
			File.WriteAllText(file, "<Contacts><Contact><FileAsPO>Roe, Ann</FileAsPO><FirstName>Ann</FirstName>"
				+ "<LastName/><Shoe>42</Shoe><Birthday>no date</Birthday><MobileTelephoneNumber>555</MobileTelephoneNumber>"
				+ "</Contact><Contact><FileAsPO /><CompanyName>Acme</CompanyName></Contact></Contacts>");

			Click("buttonImport3", file);

			List<Contact> device = Device();
			Assert.Equal(2, device.Count);
			Assert.Equal("Acme", device[1].CompanyName);
			Contact ann = device[0];
			Assert.Equal("Roe, Ann", ann.FileAs);
			Assert.Equal("Ann", ann.FirstName);
			Assert.Equal("", ann.LastName);
			Assert.Equal("555", ann.MobileTelephoneNumber);
			Assert.Equal(DateTime.MinValue, ann.Birthday);
			Assert.Contains("Roe, Ann: wrong date format: no date", Log());
		}

		[Fact]
		public void ImportAsksBeforeChangingAnExistingKey()
		{
			Seed("Doe, John", c => { c.FirstName = "John"; c.LastName = "Doe"; c.JobTitle = "Clerk"; });
			File.WriteAllText(file, "<Contacts><Contact><FileAsPO>Doe, John</FileAsPO><FirstName>Jon</FirstName>"
				+ "<LastName>Dough</LastName><JobTitle>Clerk</JobTitle></Contact></Contacts>");

			// FirstName and LastName differ while JobTitle matches, so two questions are expected
			// in that order. Yes takes Jon, No keeps Doe, and the log records both differences
			// either way.
			Click("buttonImport3", file, "Yes", "No");

			Contact john = Assert.Single(Device());
			Assert.Equal("Jon", john.FirstName);
			Assert.Equal("Doe", john.LastName);
			Assert.Equal("Clerk", john.JobTitle);
			string log = Log();
			Assert.Contains("Doe, John: in PO: John in file: Jon", log);
			Assert.Contains("Doe, John: in PO: Doe in file: Dough", log);
		}
	}
}
