/*
 * Extension methods on DirectoryInfo for Revit family (.rfa) files: a recursive count and a name
 * check within one folder. Both swallow exceptions and return whatever they have when one occurs.
 */
namespace JALNENIA.BIM.RevitToolBox {
	using System;
	using System.IO;

	public static class OperateFile
	{
		public static int GetFilesCount(this DirectoryInfo dirInfo)
		{
			int count = 0;
			try
			{
				foreach (FileInfo fi in dirInfo.GetFiles("*.rfa"))
				{
					if(fi==null) continue;
					count++;
				}

				foreach (DirectoryInfo di in dirInfo.GetDirectories())
				{
					if(di==null) continue;
					// Each recursive call catches its own errors, so an unreadable subfolder adds
					// whatever it counted before failing, and the count continues.
					count += GetFilesCount(di);
				}
			}
			catch(Exception)
			{
			}

			return count;
		}

		public static bool CurrentContainFile(this DirectoryInfo dirInfo, FileInfo fileInfo)
		{
			bool bResult = false;
			try
			{
				// Only the top folder is searched, not its subfolders, and names must match
				// exactly, including case.
				for (int i=0; i<dirInfo.GetFiles("*.rfa").Length; i++)
				{
					if (dirInfo.GetFiles("*.rfa")[i].Name == fileInfo.Name)
					{
						bResult = true;
						break;
					}
				}
			}
			catch(Exception)
			{
			}

			return bResult;
		}
	}
}
