/*
 * Drives the Windows Forms windows and the start-up path as a user would. Private controls are
 * reached by reflection through Field, buttons are pressed with PerformClick, and message boxes
 * are closed by the timer in AnswerMessages. Each test seeds a data file first. The main-window
 * test then points AppConfiguration at another file to check that the window reloads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.UserControls;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// A control or field the form keeps to itself, as a user would reach it on screen.
		/// </summary>
		internal static T Field<T>(object owner, string name)
		{
			// GetField with NonPublic and Instance looks up the field on the owner's runtime type.
			// A wrong name makes GetField return null, so GetValue throws NullReferenceException;
			// a wrong T throws InvalidCastException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Closes every other window that opens while action runs, as a user answering a message.
		/// </summary>
		internal static int AnswerMessages(Form owner, Action action)
		{
			int answered = 0;
			// This is the Windows Forms timer, which ticks only while a message loop runs. It
			// therefore reaches windows that action opens modally, such as message boxes, and it
			// stops when disposed after action returns.
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					// Open windows are copied into an ArrayList first, because closing a form
					// changes Application.OpenForms while it is being enumerated.
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					{
						if (form != owner)
						{
							form.Close();
							answered++;
						}
					}
				};
				timer.Start();
				action();
			}
			return answered;
		}

		[Fact]
		public void StartCreatesAMissingDataFileAndUpgradesAnOldOne()
		{
			// Neither the nested folder nor the file exists yet. PrepareDataFile creates both and
			// leaves the file at schema version 2.2.
			string file = Path.Combine(TestData.NewFolder(), "new folder", "HomeInvData.hdb");
			Program.PrepareDataFile(file);
			using (HMDatabase database = new HMDatabase(file)) Assert.Equal(2.2f, database.SchemaVersion);

			// The version is rolled back to 2.0 and an inactive status is added. The next
			// PrepareDataFile upgrades the file, setting the version to 2.2 and marking the status
			// active.
			TestData.Execute(file, "UPDATE tblServerProperties SET spValue = '2.0'; INSERT INTO tblStatus (statusDescription, Active) VALUES ('Sold', 0);");
			Program.PrepareDataFile(file);
			using (HMDatabase database = new HMDatabase(file)) Assert.Equal(2.2f, database.SchemaVersion);
			Assert.True((bool)TestData.Execute(file, "SELECT Active FROM tblStatus"));
		}

		[Fact]
		public void MainWindowListsFiltersAndFollowsTheResidenceAndDataFile()
		{
			TestData.NewDataFile(TestData.Seed);
			using (MainForm form = new MainForm())
			{
				form.Show();
				ListView inventory = Field<InventorySummaryListViewControl>(form, "inventoryList").InventorySummaryListView;
				AppraisalListControl appraisals = Field<AppraisalListControl>(form, "appraisalList");
				PictureBox chart = Field<PictureBox>(Field<AppraisalChartControl>(form, "appraisalChart"), "pictureBox1");
				Assert.Equal(4, inventory.Items.Count);
				Assert.Equal(2, appraisals.AppraisalList.Count);
				Assert.NotNull(chart.Image);
				// The search combo is filled with the location names in sorted order.
				Assert.Equal(new object[] {"Garage", "Kitchen"}, new object[] {Field<ComboBox>(form, "cmbSearchText").Items[0], Field<ComboBox>(form, "cmbSearchText").Items[1]});

				// Filtering by location Garage leaves only Hammer, whose description appears in
				// the second column.
				Field<ComboBox>(form, "cmbFilterMode").SelectedItem = FormFilterMode.ByLocation;
				Field<ComboBox>(form, "cmbSearchText").Text = "Garage";
				Field<Button>(form, "btnFilter").PerformClick();
				Assert.Equal("Hammer", inventory.Items[0].SubItems[1].Text);
				Assert.Equal(1, inventory.Items.Count);

				Image before = chart.Image;
				// Choosing the second residence sets App.ResidenceId to 2, reloads the appraisals
				// to residence 2's 90000, and replaces the chart with a new Image.
				Field<ComboBox>(form, "cmbResidence").SelectedIndex = 1;
				Assert.Equal(2, App.ResidenceId);
				Assert.Equal(90000m, appraisals.AppraisalList[0].AppraisalAmount);
				Assert.NotSame(before, chart.Image);

				// Pointing the configuration at an unseeded file makes the open window reload: one
				// residence and no assets.
				AppConfiguration.FileName = TestData.NewDataFile(string.Empty);
				Assert.Equal(1, Field<ComboBox>(form, "cmbResidence").Items.Count);
				Assert.Equal(0, inventory.Items.Count);
			}
		}

		[Fact]
		public void AppraisalItemFormSavesNewAndEditedAppraisalsAndRefusesAnEmptyAmount()
		{
			string file = TestData.NewDataFile(TestData.Seed);
			using (AppraisalItemForm form = new AppraisalItemForm())
			{
				form.Show();
				// A new form saves for the current residence. The reload lists this appraisal
				// third, after the two seeded ones.
				Field<DateTimePicker>(form, "dtpDate").Value = new DateTime(2024, 5, 6);
				Field<TextBox>(form, "txtAmount").Text = "250000.25";
				Field<Button>(form, "btnOK").PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			AppraisalCollection saved = new AppraisalCollection();
			Assert.Equal(250000.25m, saved[2].AppraisalAmount);
			Assert.Equal(new DateTime(2024, 5, 6), saved[2].AppraisalDate);

			using (AppraisalItemForm form = new AppraisalItemForm(saved[0]))
			{
				form.Show();
				// The existing amount 150000 is shown without decimals.
				Assert.Equal("150000", Field<TextBox>(form, "txtAmount").Text);
				Field<TextBox>(form, "txtAmount").Text = "155000";
				Field<Button>(form, "btnOK").PerformClick();
			}
			Assert.Equal(155000m, new AppraisalCollection()[0].AppraisalAmount);

			using (AppraisalItemForm form = new AppraisalItemForm())
			{
				form.Show();
				// A blank amount raises exactly one message and leaves DialogResult unset. The
				// final count of 3, two seeded plus one new, confirms that this attempt saved
				// nothing.
				Field<TextBox>(form, "txtAmount").Text = " ";
				Assert.Equal(1, AnswerMessages(form, delegate { Field<Button>(form, "btnOK").PerformClick(); }));
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal(3L, TestData.Execute(file, "SELECT COUNT(*) FROM tblAppraisal WHERE Home_ID = 1"));
		}

		[Fact]
		public void ADisposedAppraisalListNoLongerTakesIdlePasses()
		{
			TestData.NewDataFile(TestData.Seed);
			AppraisalListControl control = new AppraisalListControl();
			control.Dispose();
			// The button stays enabled through an Application.Idle pass, which shows that the
			// disposed control no longer updates it on idle.
			Field<Button>(control, "btnDelete").Enabled = true;
			Application.RaiseIdle(EventArgs.Empty);
			Assert.True(Field<Button>(control, "btnDelete").Enabled);
		}

		[Fact]
		public void ChartControlDrawsTheAppraisalsAsBars()
		{
			TestData.NewDataFile(TestData.Seed);
			using (AppraisalChartControl control = new AppraisalChartControl())
			{
				control.LoadAppraisalValues(new AppraisalCollection());
				Bitmap image = (Bitmap)Field<PictureBox>(control, "pictureBox1").Image;
				Assert.Equal(new Size(280, 232), image.Size);
				// Counts pixels whose green channel exceeds red by more than 60 as bar pixels.
				// More than 1000 of them means the bars were drawn.
				int green = 0;
				for (int x = 0; x < image.Width; x++)
					for (int y = 0; y < image.Height; y++)
						if (image.GetPixel(x, y).G > image.GetPixel(x, y).R + 60) green++;
				Assert.True(green > 1000, green + " bar pixels");
			}
		}
	}
}
