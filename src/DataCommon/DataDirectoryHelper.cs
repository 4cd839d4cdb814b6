using System.IO;

using Torrimex.Navsuite.Common.Enumerations;

namespace Torrimex.Navsuite.DataCommon
{
    /// <summary>
    /// Finds the folders of the data files.
    /// </summary>
    public class DataDirectoryHelper
    {
        /// <summary>
        /// Gets the folder that holds the files of a data type: the DataDirectory setting joined
        /// with the data type's name.
        /// </summary>
        /// <param name="dataType">the data type</param>
        public static string CurrentSchemaCurrentPath(DataType dataType)
        {
            return Path.Combine(AppSettingsHelper.GetSetting("DataDirectory"), dataType.ToString());
        }
    }
}
