/*
 * Tests run COMPlusAdmin against the in-memory catalog and check its return strings, what the
 * shared Applications store holds afterwards, and what start and shutdown print. xUnit builds a
 * new instance for each test, so the constructor gives every test an empty output buffer and
 * Dispose puts the real console back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using COMAdmin;
using COMPlusAdministration;
using Xunit;
namespace COMPlusAdministration.Tests
{
	/// <summary>
	/// The catalog stand-in keeps one store for the whole run, so each test uses its own names.
	/// </summary>
	public class COMPlusAdminTests : IDisposable
	{
		/// <summary>
		/// Kept so Dispose can restore it after the constructor swaps in the buffer.
		/// </summary>
		private TextWriter objConsole = Console.Out;
		private StringWriter objOut = new StringWriter();
		private COMPlusAdmin objAdmin = new COMPlusAdmin();

		public COMPlusAdminTests()
		{
			Console.SetOut(objOut);
		}

		public void Dispose()
		{
			Console.SetOut(objConsole);
		}

		/// <summary>
		/// Returns every saved application whose Name matches exactly, so duplicates show up in the
		/// count.
		/// </summary>
		private static List<COMAdminCatalogObject> Saved(string strName)
		{
			COMAdminCatalogCollection objApps =
				(COMAdminCatalogCollection)new COMAdminCatalogClass().GetCollection("Applications");
			// A new collection starts with no items; Populate copies the saved store in, so only
			// saved changes are visible here.
			objApps.Populate();
			List<COMAdminCatalogObject> objFound = new List<COMAdminCatalogObject>();
			for(int i=0;i<objApps.Count;i++)
			{
				COMAdminCatalogObject objApp = (COMAdminCatalogObject)objApps[i];
				if(strName==(string)objApp.get_Value("Name"))
					objFound.Add(objApp);
			}
			return objFound;
		}

		[Fact]
		public void CreateApplicationSavesBesideTheOthers()
		{
			Assert.Equal("CreateApplication Success", objAdmin.CreateApplication("CreateFirst", "first"));
			Assert.Equal("CreateApplication Success", objAdmin.CreateApplication("CreateSecond", "second"));
			Assert.Equal("first", Assert.Single(Saved("CreateFirst")).get_Value("Description"));
			Assert.Equal("second", Assert.Single(Saved("CreateSecond")).get_Value("Description"));
		}

		[Fact]
		public void DeleteApplicationRemovesOnlyTheFirstMatch()
		{
			objAdmin.CreateApplication("DeleteMe", "one");
			objAdmin.CreateApplication("DeleteMe", "two");
			// A name with no match still reports success and leaves both entries in place.
			Assert.Equal("DeleteApplication Success", objAdmin.DeleteApplication("DeleteNobody"));
			Assert.Equal(2, Saved("DeleteMe").Count);
			Assert.Equal("DeleteApplication Success", objAdmin.DeleteApplication("DeleteMe"));
			Assert.Equal("two", Assert.Single(Saved("DeleteMe")).get_Value("Description"));
		}

		[Fact]
		public void StartApplicationStartsOnlyTheExactName()
		{
			objAdmin.CreateApplication("StartMe", "");
			// A name differing only in case still reports success.
			Assert.Equal("StartApplication Success", objAdmin.StartApplication("startme"));
			Assert.Equal("", objOut.ToString());
			Assert.Equal("StartApplication Success", objAdmin.StartApplication("StartMe"));
			Assert.Equal("Started application StartMe" + Environment.NewLine, objOut.ToString());
		}

		[Fact]
		public void ShutDownApplicationStopsOnlyTheExactName()
		{
			objAdmin.CreateApplication("ShutMe", "");
			Assert.Equal("ShutDownApplication Success", objAdmin.ShutDownApplication("SHUTME"));
			Assert.Equal("", objOut.ToString());
			Assert.Equal("ShutDownApplication Success", objAdmin.ShutDownApplication("ShutMe"));
			Assert.Equal("Shut down application ShutMe" + Environment.NewLine, objOut.ToString());
		}
	}
}
