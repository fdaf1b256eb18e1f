using System;
using COMPlusAdministration;
namespace COMPlusAdministration.Example
{
	/// <summary>
	/// Reads one action a line from standard input and prints the library's answer:
	/// create NAME DESCRIPTION, delete NAME, start NAME or shutdown NAME.
	/// </summary>
	public class Program
	{
		public static void Main()
		{
			COMPlusAdmin objAdmin = new COMPlusAdmin();
			string strLine;
			while((strLine = Console.ReadLine()) != null)
			{
				string[] strParts = strLine.Split(new char[] { ' ' }, 3);
				switch(strParts[0])
				{
					case "create":
						Console.WriteLine(objAdmin.CreateApplication(strParts[1], strParts.Length > 2 ? strParts[2] : ""));
						break;
					case "delete":
						Console.WriteLine(objAdmin.DeleteApplication(strParts[1]));
						break;
					case "start":
						Console.WriteLine(objAdmin.StartApplication(strParts[1]));
						break;
					case "shutdown":
						Console.WriteLine(objAdmin.ShutDownApplication(strParts[1]));
						break;
				}
			}
		}
	}
}
