using Autodesk.RevitAddIns;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace RevitStart
{
    /// <summary>
    /// 基于Revit已安装产品信息封装，唯一的小改动是针对Revit2014新添加的版本号解析这块进行了重新处理
    /// </summary>
    public class IxreZoProduct
    {
        private string _Name;
        private string _Version;
        private string _InstallLocation;
        private string _AllUsersAddInFolder;
        private string _CurrentUserAddInFolder;
        public string Name { get { return _Name; } set { _Name = value; } }
        public string Version { get { return _Version; } set { _Version = value; } }
        public string InstallLocation { get { return _InstallLocation; } set { _InstallLocation = value; } }
        public string AllUsersAddInFolder { get { return _AllUsersAddInFolder; } set { _AllUsersAddInFolder = value; } }
        public string CurrentUserAddInFolder { get { return _CurrentUserAddInFolder; } set { _CurrentUserAddInFolder = value; } }
        /// <summary>
        /// Empty strings rather than null, so a fresh instance has no null properties.
        /// </summary>
        public IxreZoProduct()
        {
            Name = string.Empty;
            Version = string.Empty;
            InstallLocation = string.Empty;
            AllUsersAddInFolder = string.Empty;
            CurrentUserAddInFolder = string.Empty;
        }

        /// <summary>
        /// Copies each installed product, building a version name where RevitAddInUtility reports
        /// Unknown, then orders the list.
        /// </summary>
        public static List<IxreZoProduct> GetAllInstalledRevitProducts()
        {
            List<IxreZoProduct> installedRevitProducts = new List<IxreZoProduct>();  
              
            List<RevitProduct> revitProducts = RevitProductUtility.GetAllInstalledRevitProducts();

            IxreZoProduct installedProduct;
            foreach (var item in revitProducts)
            {
                installedProduct = new IxreZoProduct();
                installedProduct.Name = item.Name;
                installedProduct.InstallLocation = item.InstallLocation;
                installedProduct.AllUsersAddInFolder = item.AllUsersAddInFolder;
                installedProduct.CurrentUserAddInFolder = item.CurrentUserAddInFolder;
                // The version is rebuilt from every digit in Name, in order, so "Autodesk Revit
                // 2014" gives "Revit2014".
                if (item.Version == RevitVersion.Unknown)
                {
                    string v = string.Empty;
                    foreach (var itemChar in item.Name)
                    {
                        if (Char.IsDigit(itemChar))
                        {
                            v = v + itemChar;
                        }
                    }
                    installedProduct.Version = "Revit" + v;
                    // Any "Unknown" text in the folder paths, the enum's name, is replaced by the
                    // same digits; paths without it are unchanged.
                    installedProduct.AllUsersAddInFolder = installedProduct.AllUsersAddInFolder.Replace(item.Version.ToString(), v);
                    installedProduct.CurrentUserAddInFolder = item.CurrentUserAddInFolder.Replace(item.Version.ToString(), v);

                }
                else
                {
                    installedProduct.Version = item.Version.ToString();
                }
                installedRevitProducts.Add(installedProduct);
            }

            // An empty list is returned as is.
            if (installedRevitProducts.Count != 0)
            {
                // This is a string sort, not a numeric one: "Revit2014" sorts above "Revit2013"
                // only because both share the prefix and digit count.
                installedRevitProducts = installedRevitProducts.OrderByDescending(product => product.Version).ToList();
            }
            return installedRevitProducts;
        }

        /// <summary>
        /// 把插件清单放入该版本的当前用户插件目录，再从安装目录启动Revit
        /// </summary>
        public Process Start(string addinFile)
        {
            Directory.CreateDirectory(CurrentUserAddInFolder);
            File.Copy(addinFile, Path.Combine(CurrentUserAddInFolder, Path.GetFileName(addinFile)), true);
            return Process.Start(new ProcessStartInfo(Path.Combine(InstallLocation, "Revit.exe")) { UseShellExecute = false });
        }

    }
}
