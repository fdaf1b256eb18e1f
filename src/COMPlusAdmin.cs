using System;
using COMAdmin;
namespace COMPlusAdministration
{
	/// <summary>
	/// Summary description for COMPlusApp.
	/// COM+ Adminstration service to create and delete 
	/// COM+ Applications.
	/// </summary>
	public class COMPlusAdmin
	{
		#region Private variables
		private COMAdmin.COMAdminCatalog objCatalog=null;
		private COMAdmin.COMAdminCatalogCollection objCatalogColl=null;
		#endregion
		#region Constructor
		/// <summary>
		/// The catalog is not opened here but inside each action.
		/// </summary>
		public COMPlusAdmin()
		{

		}
		#endregion

		#region Open Catalog
		/// <summary>
		/// Each public action calls this, so every call gets a fresh catalog and an "Applications"
		/// collection taken from that same catalog; Add, Remove and SaveChanges must act on this
		/// pair.
		/// </summary>
		public void OpenCatalog()
		{
			objCatalog = new COMAdmin.COMAdminCatalogClass();
			// "Applications" & "Components" are the names of collections for
			// methods such as GetCollection. In the event that multiple development
			// settings instances exists, strings such as "Applications 5.0" may 
			// exist. This may be determinded by using the Catalog objects
			// GetCollectionByQuery, as described in the Platform SDK Documentation.
			objCatalogColl = 
				(COMAdmin.COMAdminCatalogCollection)objCatalog.GetCollection("Applications");
		}

		#endregion

		#region Create Application
		public string CreateApplication(string strAppName,string strAppDescription)
		{
			string result="";
			try
			{
				// COM+ Catalog API to open Catalog
				OpenCatalog();
				
				// Create a Catalog Object
				COMAdmin.COMAdminCatalogObject objCatalogObject = 
					(COMAdmin.COMAdminCatalogObject)objCatalogColl.Add();
				
				// Set the Name of Application
				objCatalogObject.set_Value("Name",strAppName);
				// Set a Description, there are other keys as well
				objCatalogObject.set_Value("Description",strAppDescription);
				// Save the Changes
				objCatalogColl.SaveChanges();

				result="CreateApplication Success";
			}
			catch(Exception)
			{
				// The exception is discarded; callers see only this fixed text.
				result="CreateApplication Failure";
			}
			return result;
		}
		#endregion

		#region Delete Application
		public string DeleteApplication(string strAppName)
		{
			string result="";
			try
			{
				OpenCatalog();

				//You should double check that the index is correct by
				//checking for a property, such as the name, value. 
				objCatalogColl.Populate();
				int Count= objCatalogColl.Count;
				for(int i=0;i<Count;i++)
				{
					COMAdmin.COMAdminCatalogObject objCatalogObject = 
						(COMAdmin.COMAdminCatalogObject)objCatalogColl[i];
					if(strAppName==(string)objCatalogObject.get_Value ("Name"))
					{
						//then delete and save changes. 
						objCatalogColl.Remove(i); 
						objCatalogColl.SaveChanges();
						break;
					}
				}
				// Reached whether or not a matching name was removed.
				result="DeleteApplication Success";
			}
			catch(Exception)
			{
				result="DeleteApplication Failure";
			}
			return result;
		}
		#endregion

		#region Start Application
		public string StartApplication(string strAppName)
		{
			string result="";
			try
			{
				// On an admin machine, you can do something like
				// admin.StartApplication("MyComAppOnMyAdminMachine"), but this pops up
				// the task tray... 
				// If you want to do this same thing on a remote computer, you need to
				// identify this application by iterating through the list of apps, and
				// find the app that has the matching application name on the remote
				// machine.
				// Once you find the app, you can pass in its string representation of
				// its GUID and start it with
				// ((COMAdmin.ICOMAdminCatalog2)admin).StartApplication

				bool status=false;
				OpenCatalog();
				objCatalogColl.Populate();
				int Count= objCatalogColl.Count;
				for(int i=0;i<Count;i++)
				{
					COMAdmin.COMAdminCatalogObject objCatalogObject = 
						(COMAdmin.COMAdminCatalogObject)objCatalogColl[i];
					if(strAppName==(string)objCatalogObject.get_Value ("Name"))
						status = true;
				}
				// The name check is an exact, case-sensitive match; when nothing matches, no start
				// is attempted and the method still reports success.
				if(status)
					((COMAdmin.ICOMAdminCatalog2)objCatalog).StartApplication(strAppName);
			
				result="StartApplication Success";
			}
			catch(Exception)
			{
				result="StartApplication Failure";
			}
			return result;
		}
		#endregion

		#region Shutdown Application
		public string ShutDownApplication(string strAppName)
		{
			string result="";
			try
			{
				bool status=false;
				OpenCatalog();
				objCatalogColl.Populate();
				int Count= objCatalogColl.Count;
				for(int i=0;i<Count;i++)
				{
					COMAdmin.COMAdminCatalogObject objCatalogObject = 
						(COMAdmin.COMAdminCatalogObject)objCatalogColl[i];
					if(strAppName==(string)objCatalogObject.get_Value ("Name"))
						status = true;
				}
				// As with start, no matching name means no shutdown call, yet the result is still
				// the success message.
				if(status)
					((COMAdmin.ICOMAdminCatalog2)objCatalog).ShutdownApplication(strAppName);
                    
				result="ShutDownApplication Success";
			}
			catch(Exception )
			{
				result="ShutDownApplication Failure";
			}
			return result;
		}
		#endregion
	}
}
