/*
 * Command-line tool that uploads a local file to, or downloads it from, a blob container. The
 * endpoint, account name, shared key and container name all come from the application's
 * appSettings. Main checks the argument count, then walks the arguments from left to right, so a
 * '-v' flag only affects messages for operations that come after it. Each '-u' or '-d' pair calls
 * Upload2Blob or DownloadFrmBlob. Once inside their try block, those methods print any error and
 * return false rather than throwing. Upload2Blob also calls MimeType to get the content type
 * stored on the blob.
 */
using System;
using System.Linq;
using Microsoft.Samples.ServiceHosting.StorageClient;
using System.IO;
using System.Collections.Specialized;
using System.Configuration;
using Microsoft.Win32;

namespace Blobber
{
    class Program
    {
        //Set Verbose true will put additional messages
        private static bool bVerbose = false;

        //Min and Max Arg counts
        private const int minArgCount = 2;
        /// <summary>
        /// Together with the even-count test in Main, these limits allow exactly 2 or 4 arguments:
        /// one flag/value pair or two.
        /// </summary>
        private const int maxArgCount = 4;
        
        static void ShowUsage()
        {
            System.Console.WriteLine("Blobber 0.1 (c) CopyRight 2009 Jon Doe (jon.doe@example.com)");
            System.Console.WriteLine("Example Usage: ");
            System.Console.WriteLine("\t\"Blobber -v 1 -u test.txt\" ");
            System.Console.WriteLine("Argument Options: ");
            System.Console.WriteLine("\t'-v' <0/1>: Verbosity 0(Off:Default) or 1(On).This argument is optional");
            System.Console.WriteLine("\t'-u' or '-d <file>' : Specifies filename to upload or download. \n\tFilename with spaces should be enclosed in \"double quotes\". ");
        }

        /// <summary>
        /// Prints the trace with a 'Blobber:' prefix only when bVerbose is true; otherwise it does
        /// nothing.
        /// </summary>
        static void Verbose(string sTrace)
        {
            if (bVerbose)
                System.Console.WriteLine("Blobber: {0}",sTrace);
        }
        static void Main(string[] args)
        {
            string sArg;
            // True means the arguments are rejected: an odd count such as 3 fails the first test,
            // 0 or 6 fail the range test, and only 2 and 4 pass.
            bool bContinue = ((args.Count() % 2) != 0) || ((args.Count() < minArgCount) || (args.Count() > maxArgCount));
            if (bContinue)
            {
                System.Console.WriteLine("Invalid number of Arguments!");
                ShowUsage();
                return;
            }

            // Each recognised flag consumes its value by incrementing i once more. An unrecognised
            // argument is reported and skipped on its own, so the argument after it is read as a
            // flag.
            for (int i = 0; i < args.Count(); i++)
            {

                try
                {
                    sArg = args[i];
                    switch (sArg)
                    {
                        case "-v":
                            // Any value other than '0' or '1' shows usage and ends the program
                            // without processing later pairs.
                            switch (args[i + 1])
                            {
                                case "0": bVerbose = false;
                                    break;
                                case "1": bVerbose = true;
                                    break;
                                default:
                                    ShowUsage();
                                    return;
                            }
                            Verbose("Setting Verbosity");
                            i++;
                            break;
                        case "-u":
                            {
                                Verbose("Uploading File");
                                // The result is only reported; a failed upload does not stop later
                                // arguments from being processed.
                                bContinue = Upload2Blob(args[i+1]);
                                if (bContinue)
                                    System.Console.WriteLine("File {0} Uploaded Successfully!",args[i+1]);
                                else
                                    System.Console.WriteLine("Error Occured Uploading {0}!!", args[i + 1]);
                            }
                            i++;
                            break;
                        case "-d":
                            {
                                Verbose("Downloading File");
                                bContinue = DownloadFrmBlob(args[i + 1]);
                                if (bContinue)
                                    System.Console.WriteLine("File {0} Downloaded Successfully!", args[i + 1]);
                                else
                                    System.Console.WriteLine("Error Occured Downloading {0}!!", args[i + 1]);
                            }
                            i++;
                            break;
                        default:
                            System.Console.WriteLine("Invalid Argument : {0}", sArg);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any exception escaping a case prints its message and ends the whole run.
                    // This includes reading args[i + 1] past the end, or an endpoint URI that the
                    // helpers build outside their own try blocks.
                    System.Console.WriteLine(e.Message);
                    return;
                }
                // Runs after every argument the loop handles, so a four-argument call prints this
                // line twice.
                System.Console.WriteLine("Blobber 0.1 (c) CopyRight 2009 Jon Doe\n");
            }
        }

        /// <summary>
        /// Uploads the file's bytes as a blob named by the file-name part of the path, so
        /// 'C:\data\a.txt' becomes blob 'a.txt'. If the container does not exist yet, it is created
        /// as private first.
        /// </summary>
        static bool Upload2Blob(string FileName)
        {
            bool bSuccess = true; 
            // Built outside the try block, so a missing or malformed endpoint setting throws to
            // Main's handler instead of making this method return false.
            Uri baseEndpointUri = new Uri(ConfigurationSettings.AppSettings["BlobStorageEndpoint"]);
            string sBlobName = Path.GetFileName(FileName);
            string sBlobType = Path.GetExtension(FileName);

            try
            {
                //  Create an object representing the service we want to use.
                StorageAccountInfo account = new StorageAccountInfo(baseEndpointUri, null,
                                ConfigurationSettings.AppSettings["AccountName"],
                                ConfigurationSettings.AppSettings["AccountSharedKey"]);

                BlobStorage bs = BlobStorage.Create(account);
          
                // Get the container that we want to put our blob into.
                BlobContainer container = null;
                container = bs.GetBlobContainer(ConfigurationSettings.AppSettings["ContainerName"]);
                if (!container.DoesContainerExist())
                    container.CreateContainer(new NameValueCollection(), ContainerAccessControl.Private);

                // Create the metadata that we want to store on the blob,
                // including the File Name and the submitter
                NameValueCollection metadata = new NameValueCollection();
                metadata["FileName"] = sBlobName;
                metadata["Submitter"] = "Blobber";

                // Create the properties for the file.
                BlobProperties blobProperties = new BlobProperties(sBlobName);
                blobProperties.Metadata = metadata;
                blobProperties.ContentType = MimeType(sBlobName);

                // The whole file is read into memory before the blob is created.
                Byte[] Data = System.IO.File.ReadAllBytes(FileName);

                BlobContents blobContents = new BlobContents(Data);

                // Upload the blob into the cloud.
                container.CreateBlob(blobProperties, blobContents, true);
            }
            catch (Exception e)
            { 
                System.Console.WriteLine(e.Message.ToString());
                bSuccess = false;
            }
            return bSuccess;
         }


        /// <summary>
        /// Fetches the blob named by the file-name part of FileName and writes it to the local path
        /// FileName. Unlike Upload2Blob it never creates the container, so a missing container or
        /// blob surfaces as an exception caught below.
        /// </summary>
        static bool DownloadFrmBlob(string FileName)
        {
            bool bSuccess = true;
            Uri baseEndpointUri = new Uri(ConfigurationSettings.AppSettings["BlobStorageEndpoint"]);
            string sBlobType = Path.GetExtension(FileName);
            string sBlobName = Path.GetFileName(FileName);

            try
            {
                //  Create an object representing the service we want to use.
                StorageAccountInfo account = new StorageAccountInfo(baseEndpointUri, null,
                                ConfigurationSettings.AppSettings["AccountName"],
                                ConfigurationSettings.AppSettings["AccountSharedKey"]);

                BlobStorage bs = BlobStorage.Create(account);

                // Get the container that holds our blob.
                BlobContainer container = null;
                container = bs.GetBlobContainer(ConfigurationSettings.AppSettings["ContainerName"]);

                // File.Create creates or truncates the local file before the blob is fetched, so
                // the file exists even when the fetch fails. The using block closes the stream
                // once GetBlob has written into it.
                using (FileStream fs = System.IO.File.Create(FileName))
                {
                    BlobContents blobContents = new BlobContents(fs);
                    BlobProperties blobData = container.GetBlob(sBlobName, blobContents, true);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Looks up the lower-cased extension as a key under HKEY_CLASSES_ROOT and returns its
        /// 'Content Type' value. It falls back to the default string when either the key or the
        /// value is absent.
        /// </summary>
        static string MimeType(string Filename)
        {
            string mime = "application/octetstream";
            string ext = System.IO.Path.GetExtension(Filename).ToLower();
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(ext);
            if (rk != null && rk.GetValue("Content Type") != null)
                mime = rk.GetValue("Content Type").ToString();
            return mime;
        }
    }
}
