using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Dakota.Common.Utilities
{
    /// <summary>
    /// Helpers for objects shared with the server.
    /// </summary>
    public static class SharedObjectHelpers
    {
        /// <summary>
        /// Writes a data contract as JSON.
        /// </summary>
        /// <param name="obj">The data contract.</param>
        /// <returns>The JSON text.</returns>
        public static string DataContractToString(object obj)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(obj.GetType()).WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
