/*
 * Writes a string to a file in the application's isolated user store, replacing any file already
 * at that path, and can first create the folder that the path names.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace GALRALIO.Library.Common.IO
{
    public static class IsolatedStorageHelper
    {
        public enum DirectoryCreatingOption
        {
            None,
            Create
        }

        public static IsolatedStorageFile IsolatedStorageHelperFile
        {
            get { return IsolatedStorageFile.GetUserStoreForApplication(); }
        }

        /// <summary>
        /// 문자열을 파일에 씀. 같은 이름의 파일은 새 내용으로 바뀜.
        /// </summary>
        public static void CreateFileWithStringContent(string path, string content, DirectoryCreatingOption directoryCreatingOption)
        {
            using (IsolatedStorageFile userFile = IsolatedStorageHelperFile)
            {
                string directory = Path.GetDirectoryName(path);
                // Only with Create and a path that has a folder part: for "History/a.xml" the
                // folder "History" is made, while for "a.xml" GetDirectoryName gives an empty
                // string and no folder is made.
                if (directoryCreatingOption == DirectoryCreatingOption.Create && string.IsNullOrEmpty(directory) == false)
                {
                    userFile.CreateDirectory(directory);
                }

                using (StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(path, FileMode.Create, userFile)))
                {
                    writer.Write(content);
                }
            }
        }
    }
}
