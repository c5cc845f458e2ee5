/*
 * Lists a server folder for a client and remembers, in session state, the last folder it listed. A
 * relative path is resolved against that folder, or against the folder the current request maps to
 * on the first call. Errors come back as short string arrays rather than faults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Web;
namespace SilverlightApplication2.Web
{
    [ServiceContract(Namespace = "")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class Service1
    {
        [OperationContract]
        public string[] GetFiles(string path, string pattern)
        {
            HttpContext context = HttpContext.Current;
            // Session key "path" is set only after a successful listing.
            bool hasBeenInit = context.Session["path"] != null;
            string current;
            if (!hasBeenInit)
            {
                current = context.Server.MapPath(".");
            }
            else
            {
                current = (string)context.Session["path"];
            }

            // Example: current C:\site with "docs\.." resolves to C:\site; a rooted input replaces
            // current, since Path.Combine keeps a rooted second part.
            try
            {
                //get the full path
                path = Path.GetFullPath(path == "" ? path : Path.Combine(current, path));

                //set the search pattern
                if (pattern == null || pattern == "") pattern = "*.*";

                //check to ensure the path is valid
                if (Directory.Exists(path))
                {
                    // Saved only once the folder is known to exist, so later relative requests
                    // start here.
                    context.Session["path"] = path;
                    //get the directories and append the directory prefix onto the filename
                    string[] directories = Directory.GetDirectories(path);
                    // The "<> " prefix lets callers tell folders from files.
                    for (int i = 0; i < directories.Length; i++)
                        directories[i] = "<> " + Path.GetFileName(directories[i]);

                    //get the files
                    string[] files = Directory.GetFiles(path, pattern);
                    for (int i = 0; i < files.Length; i++)
                        files[i] = Path.GetFileName(files[i]);

                    //combine it all together
                    List<string> allfiles = new List<string>();
                    // Entry 0 is ".." and entry 1 the resolved path, before any folder or file
                    // names.
                    allfiles.Add("..");
                    allfiles.Add(path);
                    allfiles.AddRange(directories);
                    allfiles.AddRange(files);
                    return allfiles.ToArray();
                }
                else return new string[] { path, "path does not exist" };
            }
            catch (Exception ex)
            {
                // Any exception, such as bad characters or denied access, yields a three-entry
                // array.
                return new string[] { ex.Message, "path: " + path + " is invalid", "Please try again" };
            }
        }
    }
}
