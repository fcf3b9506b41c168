using System;
using System.Net;
using System.IO;
using Prideno.Source.Utility.Misc;
using Ionic.Zip;


namespace Prideno.Source.Forms
{
  public class ProjectTemplateRefresh
  {
    public static void Refresh()
    {
      LogX.LogBegAction("Project template refresh started");
      string templateFileName = "";
      string templateArchiveName = "";
      try
      {
        string zipName = App.ApplicationName + "." + Properties.Settings.Default.Market + App.ProjectTemplateArchiveFileInfix + "." + App.ApplicationVersion +
          CompressX.ZipFileExtension;
        string localPath = FileX.GetApplicationTemplatePath(App.ApplicationName);
        templateArchiveName = localPath + @"\" + zipName;
        string remoteFile = Properties.Settings.Default.UpdateUrlMasterCatalog + zipName;

        // don't think it's a bug that the following reads:
        // if the local file doesn't exist, *or* the remote file is new.
        if (!FileX.Exists(templateArchiveName) || LastWriteTimeRemote(remoteFile) > new System.IO.FileInfo(templateArchiveName).LastWriteTime)
        {
          WebClient webClient = new WebClient();
          webClient.DownloadFile(remoteFile, templateArchiveName);
          using (ZipFile zip = ZipFile.Read(templateArchiveName))
          {
            foreach (ZipEntry entry in zip)
            {
              templateFileName = entry.FileName;
              string localFileName = localPath + @"\" + templateFileName;
              FileInfo fileInfo = FileX.Exists(localFileName) ? new FileInfo(localFileName) : null;
              if (fileInfo == null || fileInfo.IsReadOnly)
              {
                DateTime remoteModified = entry.LastModified;
                if (fileInfo != null)
                {
                  // local file exists and is read-only;
                  // does it match the remote one?
                  if (Math.Abs((remoteModified - fileInfo.LastWriteTime).TotalSeconds) <= 2)
                  {
                    continue; // don't replace it
                  }
                }

                if (fileInfo != null)
                {
                    LogX.Log("Extracting updated file " + templateFileName + " to directory " + localPath);
                    fileInfo.IsReadOnly = false;
                }
                else
                {
                    LogX.Log("Extracting new file " + templateFileName + " to directory " + localPath);
                }
                try
                {
                    entry.Extract(localPath, ExtractExistingFileAction.OverwriteSilently);
                }
                finally
                {
                    fileInfo = new FileInfo(localFileName);
                    fileInfo.IsReadOnly = true;
                }
              }
              else
              {
                  LogX.Log("Local template file " + localFileName + " readable, skip");
              }
            }
          }
        }
      }
      catch (WebException webException)
      {
        LogX.LogError(webException);
      }
      catch (ZipException zipException)
      {
        LogX.LogError(zipException);
        DeleteFile(templateArchiveName);
        if (FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogProjectTemplateUnzipError, null) == MessageBoxText.MessageBoxResults.Ok)
        {
          // close the application
          App.ShutDown();
        }
      }
      catch (Exception exception)
      {
        LogX.LogError(exception);
        DeleteFile(templateArchiveName);
        if (FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogProjectTemplateRefreshError, templateFileName) == MessageBoxText.MessageBoxResults.Ok)
        {
          // close the application
          App.ShutDown();
        }
      }
      LogX.LogEndAction("Project template refresh stopped");
    }

    private static DateTime LastWriteTimeRemote(string fileName)
    {
      const string Last_Modified = "Last-Modified";
      WebClient client = new WebClient();
      using (Stream stream = client.OpenRead(fileName))
      {
        WebHeaderCollection myWebHeaderCollection = client.ResponseHeaders;
        for (int i = 0; i < myWebHeaderCollection.Count; i++)
        {
          if (myWebHeaderCollection.GetKey(i) == Last_Modified)
          {
            try
            {
              return DateTime.Parse(myWebHeaderCollection.Get(i));
            }
            catch (Exception)
            {
              LogX.Log("Unable to parse \"" + Last_Modified + "\" string " + myWebHeaderCollection.Get(i));
            }
          }
        }
      }
      LogX.Log("\"" + Last_Modified + "\" string not found in web header collection");
      return DateTime.Now; // file is new by definition.
    }

    private static void DeleteFile(String templateArchiveName)
    {
      if (templateArchiveName != "")
      {
        // deletes the file on disk
        try
        {
          File.Delete(templateArchiveName);
        }
        catch (Exception eEx)
        {
          LogX.LogError(eEx);
        }
      }
    }
  }
}
