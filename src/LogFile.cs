using System;
using System.IO;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace NMEA
{
    /// <summary>
    /// Class used to create a simple log file, create the file
    /// if needed and add line to the file.
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// Constants to use Maximum sizes of Log File
        /// </summary>
        private const int MAX_NUMBER_LINES = 150;

        /// <summary>
        /// Path of the Log File
        /// </summary>
        private readonly String directory_path;

        /// <summary>
        /// Name of the Log File
        /// </summary>
        private readonly String file_name;

        /// <summary>
        /// Full File Name
        /// </summary>
        private readonly String fullFileName;

        /// <summary>
        /// Indicates whether logging is active
        /// </summary>
        private readonly Boolean logger_active = true;

        /// <summary>
        /// Default constructor for the log file
        /// </summary>
        /// <param name="logPath"></param>
        /// <param name="logName"></param>
        public LogFile(String logPath, String logName)
        {
            //Store private variables on private members
            directory_path = logPath;
            file_name = logName;

            //Create full file name: path + file name
            fullFileName = Path.Combine(directory_path, logName);

            //Check if the directory has write rights

            try
            {
                /*
                 * First, perform the method for a directory that already exists
                 */
                if (Directory.Exists(directory_path))
                { 
                    // An existing directory is judged by its own access rules.
                    var accessControl = Directory.GetAccessControl(directory_path);
                    CheckWriteRights(accessControl);
                }
                /*
                 * Otherwise, perform it with the parent directory, since
                 * the Logger should create it in case it does not exist
                 */
                else
                {
                    // A missing directory is judged by its parent, because WriteLOG creates the
                    // directory on the first write.
                    var accessControl = Directory.GetAccessControl(Directory.GetParent(directory_path).FullName);
                    CheckWriteRights(accessControl);
                }

                logger_active = true;
            }
            catch (PlatformNotSupportedException)
            {
                // No access control lists here (Mono): the directory is written as it is.
            }
            catch (UnauthorizedAccessException )
            {
                //Raise window

                MessageBox.Show(
                    "WARNING:\r\nNo write permissions on directory " + directory_path + " . Thus, the LOG function is disabled.\r\n",
                    "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Logging stays off for the life of this object, so the warning is shown once and
                // later writes are dropped.
                logger_active = false;
            }
        }

        /// <summary>
        /// Throws an UnauthorizedAccessException unless the access rules let the current user write into the directory
        /// </summary>
        /// <param name="accessControl"></param>
        private static void CheckWriteRights(DirectorySecurity accessControl)
        {
            // Only rules whose rights include WriteData and that name the user or one of the
            // user's groups count. The first matching Deny throws at once, so it wins over any
            // Allow. Without a matching Allow it throws as well.
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            bool writeAllowed = false;
            // Rules are read as SecurityIdentifier so they compare with the SIDs of user.User and
            // user.Groups.
            foreach (FileSystemAccessRule rule in accessControl.GetAccessRules(true, true, typeof(SecurityIdentifier)))
            {
                if ((rule.FileSystemRights & FileSystemRights.WriteData) != 0
                    && (rule.IdentityReference.Equals(user.User) || user.Groups.Contains(rule.IdentityReference)))
                {
                    if (AccessControlType.Deny == rule.AccessControlType)
                    {
                        throw new UnauthorizedAccessException();
                    }
                    writeAllowed = true;
                }
            }

            if (!writeAllowed)
            {
                throw new UnauthorizedAccessException();
            }
        }

        /// <summary>
        /// Write a line in the LOG file with a carriage return at the end
        /// </summary>
        /// <param name="new_line"></param>
        public void WriteLineLOG(String new_line)
        {
            WriteLOG(new_line + Environment.NewLine);
        }

        /// <summary>
        /// Open the log file with its associated application
        /// </summary>
        public void OpenLogFile()
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = fullFileName,
                WorkingDirectory = directory_path,
                Verb = "OPEN"
            };

            Process.Start(startInfo);
        }

        /// <summary>
        /// Write a line in the LOG file
        /// </summary>
        /// <param name="new_line"></param>
        public void WriteLOG(String new_line)
        {
            // When logging is inactive the text is dropped silently.
            if (logger_active)
            {
                try
                {
                    //If the directory does not exist, create it. Otherwise, do nothing
                    if (!Directory.Exists(directory_path))
                    {
                        Directory.CreateDirectory(directory_path);
                    }

                    // Normal clears attributes such as ReadOnly on the directory before the file
                    // is opened.
                    File.SetAttributes(directory_path, FileAttributes.Normal);

                    // The file is opened in append mode and closed again on every call, so nothing
                    // is held open between writes.
                    using (StreamWriter file = new StreamWriter(fullFileName, true))
                    {
                        file.Write(new_line);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // A failed write only shows a dialog. Logging stays active, so every later
                    // failing write shows it again.
                    MessageBox.Show(
                        "ERROR:\r\nUnauthorized access. Please make sure the user has full access to the following path: \r\n" + directory_path +
                        "\r\nThis problem could cause an unexpected failure when writing LOG file.\r\n", "ERROR", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                catch (IOException ioException)
                {
                    MessageBox.Show(
                        "ERROR:\r\nIOEXCEPTION\r\n" + ioException +
                        "\r\n\r\nPlease make sure the user has full access to the following path: \r\n" + directory_path +
                        "\r\nProgram will continue, but is unable to write LOG files.\r\n", "ERROR", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        //Declare the delegate only one time
        private delegate void delCommon(string new_line);
    }
}
