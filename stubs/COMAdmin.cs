// Stand-in for the Windows COM+ catalog (the COMAdmin type library), which this machine lacks.
// Every catalog made in the process shares one in-memory store of saved collections, keyed by
// collection name. Starting or shutting down an application only writes a line to the console.
using System;
using System.Collections.Generic;
namespace COMAdmin
{
	public interface COMAdminCatalog
	{
		object GetCollection(string bstrCollName);
	}

	public interface ICOMAdminCatalog2
	{
		void StartApplication(string bstrAppIdOrName);
		void ShutdownApplication(string bstrAppIdOrName);
	}

	public class COMAdminCatalogClass : COMAdminCatalog, ICOMAdminCatalog2
	{
		private static Dictionary<string, List<COMAdminCatalogObject>> store =
			new Dictionary<string, List<COMAdminCatalogObject>>();

		public object GetCollection(string bstrCollName)
		{
			if(!store.ContainsKey(bstrCollName))
				store[bstrCollName] = new List<COMAdminCatalogObject>();
			return new COMAdminCatalogCollection(store[bstrCollName]);
		}

		public void StartApplication(string bstrAppIdOrName)
		{
			RequireApplication(bstrAppIdOrName);
			Console.WriteLine("Started application " + bstrAppIdOrName);
		}

		public void ShutdownApplication(string bstrAppIdOrName)
		{
			RequireApplication(bstrAppIdOrName);
			Console.WriteLine("Shut down application " + bstrAppIdOrName);
		}

		/// <summary>
		/// Throws unless a saved application has exactly that Name.
		/// </summary>
		private void RequireApplication(string strName)
		{
			COMAdminCatalogCollection objApps = (COMAdminCatalogCollection)GetCollection("Applications");
			objApps.Populate();
			for(int i=0;i<objApps.Count;i++)
			{
				if(strName==(string)((COMAdminCatalogObject)objApps[i]).get_Value("Name"))
					return;
			}
			throw new ArgumentException("No application named " + strName);
		}
	}

	/// <summary>
	/// Adds and removes stay in this collection until SaveChanges writes them to the store.
	/// </summary>
	public class COMAdminCatalogCollection
	{
		private List<COMAdminCatalogObject> saved;
		private List<COMAdminCatalogObject> items = new List<COMAdminCatalogObject>();
		private List<COMAdminCatalogObject> added = new List<COMAdminCatalogObject>();
		private List<COMAdminCatalogObject> removed = new List<COMAdminCatalogObject>();

		internal COMAdminCatalogCollection(List<COMAdminCatalogObject> saved)
		{
			this.saved = saved;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public object this[int lIndex]
		{
			get { return items[lIndex]; }
		}

		public object Add()
		{
			COMAdminCatalogObject objNew = new COMAdminCatalogObject();
			items.Add(objNew);
			added.Add(objNew);
			return objNew;
		}

		public void Remove(int lIndex)
		{
			COMAdminCatalogObject objOld = items[lIndex];
			items.RemoveAt(lIndex);
			if(!added.Remove(objOld))
				removed.Add(objOld);
		}

		public void Populate()
		{
			items = new List<COMAdminCatalogObject>(saved);
			added.Clear();
			removed.Clear();
		}

		public void SaveChanges()
		{
			foreach(COMAdminCatalogObject objOld in removed)
				saved.Remove(objOld);
			saved.AddRange(added);
			added.Clear();
			removed.Clear();
		}
	}

	public class COMAdminCatalogObject
	{
		private Dictionary<string, object> values = new Dictionary<string, object>();

		public object get_Value(string bstrPropName)
		{
			return values[bstrPropName];
		}

		public void set_Value(string bstrPropName, object retval)
		{
			values[bstrPropName] = retval;
		}
	}
}
