/*
 * Checks that the collections read and write the SQLite data file. Each test first makes a fresh
 * seeded file through TestData.NewDataFile, which also points AppConfiguration at it and selects
 * residence 1. A collection is changed in memory and saved with CommitChangesToDatabase, then a
 * new collection is loaded to confirm that the file, not only the old collection, holds the
 * change. Pictures, lookup lists and the schema upgrade are checked the same way. App.ResidenceId
 * and AppConfiguration.FileName are static, so they must be set before any collection is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;
using TelreRo.HomeManager.DAL;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	public class DataTests
	{
		/// <summary>
		/// Builds a fingerprint of a loaded inventory that ignores row order: each item becomes
		/// Description@Location, and the list is sorted and joined with commas. An asset with no
		/// location gives a bare name with "@", as in "Lamp@".
		/// </summary>
		private static string descriptions(InventoryCollection inventory)
		{
			List<string> names = new List<string>();
			foreach (InventorySummaryItem item in inventory) names.Add(item.Description + "@" + item.Location);
			names.Sort();
			return string.Join(",", names);
		}

		/// <summary>
		/// The Search row shows that the text is matched as a LIKE pattern: "_a%" keeps Hammer,
		/// Lamp and Table, whose second letter is a, and drops Chair. ByCategory Furniture includes
		/// Lamp, which has a category but no location. NotAssigned yields only Lamp, the one seeded
		/// asset with a NULL location.
		/// </summary>
		[Theory]
		[InlineData(FormFilterMode.All, "", "Chair@Kitchen,Hammer@Garage,Lamp@,Table@Kitchen")]
		[InlineData(FormFilterMode.ByCategory, "Furniture", "Chair@Kitchen,Lamp@,Table@Kitchen")]
		[InlineData(FormFilterMode.ByLocation, "Garage", "Hammer@Garage")]
		[InlineData(FormFilterMode.NotAssigned, "", "Lamp@")]
		[InlineData(FormFilterMode.Search, "_a%", "Hammer@Garage,Lamp@,Table@Kitchen")]
		public void InventoryFiltersSelectTheirAssets(FormFilterMode mode, string text, string expected)
		{
			TestData.NewDataFile(TestData.Seed);
			Assert.Equal(expected, descriptions(new InventoryCollection(mode, text)));
		}

		[Fact]
		public void InventoryAddAndRemoveAreSaved()
		{
			TestData.NewDataFile(TestData.Seed);
			InventoryCollection inventory = new InventoryCollection();
			// Sofa's location is changed after Add. The later Garage query finds Sofa@Garage, so
			// the values saved are the ones the item holds at commit time.
			InventorySummaryItem sofa = new InventorySummaryItem();
			sofa.Description = "Sofa";
			sofa.Location = "Kitchen";
			inventory.Add(sofa);
			sofa.Location = "Garage";
			InventorySummaryItem bench = new InventorySummaryItem();
			// Bench is inserted and then removed before any commit. The four seeded assets plus
			// Sofa make five, and Sofa lands last at index 4, so Add appends and the removed bench
			// leaves no slot behind.
			inventory.Insert(0, bench);
			inventory.Remove(bench);
			InventorySummaryItem[] copy = new InventorySummaryItem[inventory.Count];
			inventory.CopyTo(copy, 0);
			Assert.Same(sofa, copy[4]);
			inventory.CommitChangesToDatabase();
			Assert.Equal("Hammer@Garage,Sofa@Garage", descriptions(new InventoryCollection(FormFilterMode.ByLocation, "Garage")));

			// The only asset matching "Sofa" is removed. After the commit, Garage holds Hammer
			// alone again, so removal of a saved row deletes it from the file.
			inventory = new InventoryCollection(FormFilterMode.Search, "Sofa");
			inventory.Remove(inventory[0]);
			inventory.CommitChangesToDatabase();
			Assert.Equal("Hammer@Garage", descriptions(new InventoryCollection(FormFilterMode.ByLocation, "Garage")));
		}

		[Fact]
		public void AppraisalsOfTheResidenceAreAddedEditedAndRemoved()
		{
			TestData.NewDataFile(TestData.Seed);
			AppraisalCollection appraisals = new AppraisalCollection();
			// Residence 1 has two seeded appraisals; the one for residence 2 is excluded because
			// NewDataFile selected residence 1.
			Assert.Equal(2, appraisals.Count);
			AppraisalItem item = new AppraisalItem();
			item.AppraisalDate = new DateTime(2024, 3, 1);
			item.AppraisalAmount = 1;
			appraisals.Add(item);
			// The amount is changed after Add, and the reload reads back 200000.5, so edits made
			// before the commit are stored.
			item.AppraisalAmount = 200000.5m;
			AppraisalItem later = new AppraisalItem();
			later.AppraisalDate = new DateTime(2025, 1, 1);
			later.AppraisalAmount = 1;
			// Inserting at index 0 shifts the seeded rows. IndexOf on the element now at position
			// 1 returns 1.
			appraisals.Insert(0, later);
			Assert.Equal(1, appraisals.IndexOf(appraisals[1]));
			appraisals.Remove(later);
			// After `later` is removed, three items remain: the two seeded appraisals, then `item`
			// at index 2.
			AppraisalItem[] copy = new AppraisalItem[3];
			appraisals.CopyTo(copy, 0);
			Assert.Same(item, copy[2]);
			appraisals.CommitChangesToDatabase();

			appraisals = new AppraisalCollection();
			Assert.Equal(3, appraisals.Count);
			Assert.Equal(new DateTime(2024, 3, 1), appraisals[2].AppraisalDate);
			Assert.Equal(200000.5m, appraisals[2].AppraisalAmount);
			// The first appraisal is edited and the second removed in one commit. The reload shows
			// both changes: two rows remain and the first holds 160000.
			appraisals[0].AppraisalAmount = 160000;
			appraisals.Remove(appraisals[1]);
			appraisals.CommitChangesToDatabase();

			appraisals = new AppraisalCollection();
			Assert.Equal(2, appraisals.Count);
			Assert.Equal(160000m, appraisals[0].AppraisalAmount);
			// Changing the static residence id alone makes the next collection load residence 2's
			// single 90000 appraisal.
			App.ResidenceId = 2;
			Assert.Equal(90000m, new AppraisalCollection()[0].AppraisalAmount);
		}

		[Fact]
		public void RepairLogOfAnAssetIsAddedAndRemoved()
		{
			// Asset 3 gets a repair of its own. Asset 1's log then starts empty while asset 3's
			// row survives every change below, which shows that the log is filtered by asset id.
			TestData.NewDataFile(TestData.Seed + "INSERT INTO tblRepairs (Asset_ID, RepairDate, Problem) VALUES (3, '2023-05-01', 'Loose head');");
			RepairLogCollection repairs = new RepairLogCollection(1);
			Assert.Equal(0, repairs.Count);
			RepairItem repair = new RepairItem();
			repair.AssetId = 1;
			repair.RepairDate = new DateTime(2024, 1, 2);
			repair.LaborCost = 25.5m;
			repairs.Insert(0, repair);
			// Problem is set after Insert and is still saved.
			repair.Problem = "Broken leg";
			RepairItem unassigned = new RepairItem();
			unassigned.RepairDate = repair.RepairDate;
			// An item whose AssetId was never set is refused with InvalidOperationException.
			// Setting it to 1 lets the same item be added.
			Assert.Throws<InvalidOperationException>(() => repairs.Add(unassigned));
			unassigned.AssetId = 1;
			repairs.Add(unassigned);
			repairs.CommitChangesToDatabase();
			// The second commit deletes a row that the first commit had saved; the reload finds
			// only the first repair.
			repairs.Remove(unassigned);
			repairs.CommitChangesToDatabase();

			repairs = new RepairLogCollection(1);
			Assert.Equal(1, repairs.Count);
			Assert.Equal("Broken leg", repairs[0].Problem);
			Assert.Equal(25.5m, repairs[0].LaborCost);
			// The costs and dates that were never set read back as 0 and DateTime.MinValue.
			Assert.Equal(0m, repairs[0].MaterialCost);
			Assert.Equal(DateTime.MinValue, repairs[0].ProblemDate);
			repairs.Remove(repairs[0]);
			repairs.CommitChangesToDatabase();
			Assert.Equal(0, new RepairLogCollection(1).Count);
			Assert.Equal("Loose head", new RepairLogCollection(3)[0].Problem);
		}

		[Fact]
		public void ResidenceEditIsSaved()
		{
			TestData.NewDataFile(TestData.Seed);
			ResidenceCollection residences = new ResidenceCollection();
			// The blank file's own residence ("My Home") comes first, and the seeded Cabin comes
			// second.
			Assert.Equal(2, residences.Count);
			residences[1].City = "Springfield";
			residences.CommitChangesToDatabase();
			// The inserted element is a fresh load of residence 1, so copy[0] shows that the saved
			// city reached the file. No second commit follows, and the file still lists My Home
			// first and Springfield's residence second.
			residences.Insert(0, new ResidenceCollection()[1]);
			Residence[] copy = new Residence[3];
			residences.CopyTo(copy, 0);
			Assert.Equal("Springfield", copy[0].City);
			Assert.Equal("Springfield", new ResidenceCollection()[1].City);
			Assert.Equal("My Home", new ResidenceCollection()[0].HomeDescription);
		}

		[Fact]
		public void PicturesAreAddedNavigatedAndRemoved()
		{
			TestData.NewDataFile(TestData.Seed);
			string jpg = Path.Combine(TestData.NewFolder(), "chair.jpg");
			// Writes a small 4×3 JPEG into a folder of its own, so the copies made for the asset
			// can be told apart from the source.
			using (Bitmap bitmap = new Bitmap(4, 3)) bitmap.Save(jpg, ImageFormat.Jpeg);
			InventoryPictures pictures = new InventoryPictures(1);
			int first = 0, last = 0;
			pictures.OnFirstPicture += delegate { first++; };
			pictures.OnLastPicture += delegate { last++; };
			// Adding the same source file twice gives two pictures with different file names while
			// the source still exists, so AddPicture stores copies rather than moving the file.
			pictures.AddPicture(new Picture(jpg));
			pictures.AddPicture(new Picture(jpg));
			Assert.Equal(2, pictures.Count);
			Assert.True(File.Exists(jpg));
			Assert.NotEqual(pictures.CurrentPicture.FileName, pictures.NextPicture.FileName);
			// The two adds and the NextPicture step together raise each event exactly once.
			Assert.Equal(new[] {1, 1}, new[] {first, last});
			// The stored copy still decodes to a 4-pixel-wide image.
			using (Image image = pictures.CurrentPicture.InventoryImage) Assert.Equal(4, image.Width);
			string copy = pictures.CurrentPicture.FileName;
			Assert.True(File.Exists(copy));

			pictures.RemovePicture(pictures.CurrentPicture);
			Assert.Equal(1, pictures.Count);
			Assert.Equal(0, new InventoryPictures(2).Count);
			Assert.Equal(1, new InventoryPictures(0).Count);
			// A missing file yields the shared Picture.InvalidBitmapImage placeholder. Disposing a
			// different Picture leaves that shared image usable, still 150 pixels wide.
			Image placeholder = new Picture(Path.Combine(TestData.NewFolder(), "gone.gif")).InventoryImage;
			Assert.Same(Picture.InvalidBitmapImage, placeholder);
			new Picture(jpg).Dispose();
			Assert.Equal(150, placeholder.Width);
			Assert.Throws<ApplicationException>(() => new Picture("photo.png"));
		}

		[Fact]
		public void LookupListsLoadAddEditAndDelete()
		{
			// Adds one active status row so that the statuses list has an entry to remove.
			TestData.NewDataFile(TestData.Seed + "INSERT INTO tblStatus (statusDescription, Active) VALUES ('In use', 1);");
			LocationsCollection locations = new LocationsCollection();
			// Locations come back sorted by text: Garage appears before Kitchen although it was
			// inserted second, and its Value, 2, is its row id.
			Assert.Equal(new[] {"Garage", "Kitchen"}, new[] {locations[0].Text, locations[1].Text});
			Assert.Equal(2, locations[0].Value);
			LookupField attic = new LookupField();
			attic.Text = "Attic";
			// Attic sorts ahead of Garage and so appears at index 0. After it is renamed Loft and
			// edited, the list resorts and Loft moves to the end.
			locations.Add(attic);
			Assert.Equal("Attic", locations[0].Text);
			locations[0].Text = "Loft";
			locations.Edit(locations[0]);
			Assert.Equal(new[] {"Garage", "Kitchen", "Loft"}, new[] {locations[0].Text, locations[1].Text, locations[2].Text});
			locations.Remove(locations[2]);
			// This field carries only Value and ValueFieldName, yet the HashSet finds Kitchen.
			// Equality and hashing therefore go by those two members, not by Text.
			LookupField kitchen = new LookupField();
			kitchen.Value = locations[1].Value;
			kitchen.ValueFieldName = locations[1].ValueFieldName;
			Assert.Contains(kitchen, new HashSet<LookupField>(locations.Cast<LookupField>()));
			// A fresh load shows two locations: Add, Edit and Remove wrote straight to the file
			// with no commit call.
			Assert.Equal(2, new LocationsCollection().Count);

			StatusesCollection statuses = new StatusesCollection();
			Assert.Equal("In use", statuses[0].Text);
			LookupField stored = new LookupField();
			stored.Text = "Stored";
			statuses.Add(stored);
			statuses.Remove(statuses[0]);
			Assert.Equal("Stored", new StatusesCollection()[0].Text);
		}

		[Fact]
		public void SchemaVersionIsReadAndAnOldFileIsUpdated()
		{
			// Starts from the blank file with one inactive condition and one inactive status, and
			// sets the stored version back to 2.0.
			string file = TestData.NewDataFile("INSERT INTO tblCondition (conditionDescription, Active) VALUES ('Good', 0);" +
				"INSERT INTO tblStatus (statusDescription, Active) VALUES ('Sold', 0);" +
				"UPDATE tblServerProperties SET spValue = '2.0' WHERE spName = 'Version';");
			using (HMDatabase database = new HMDatabase(file))
			{
				Assert.Equal(2.0f, database.SchemaVersion);
			}
			// Under a culture whose decimal separator is a comma, the version is still written as 2.2.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				DatabaseUpdate.Update(file, 2.0f);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			using (HMDatabase database = new HMDatabase(file))
			{
				Assert.Equal(App.SupportedSchemaVersion, database.SchemaVersion);
			}
			// A total of 2 means the update set both inactive rows to Active = 1.
			Assert.Equal(2L, TestData.Execute(file, "SELECT (SELECT SUM(Active) FROM tblCondition) + (SELECT SUM(Active) FROM tblStatus)"));
		}
	}
}
