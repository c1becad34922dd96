/*
 * Reads and writes one object of type T as indented JSON at a fixed path, logging problems instead
 * of throwing them. Load fills an existing object in place, so defaults set by T's constructor
 * survive for any key missing from the file.
 */
using System;
using System.IO;
using FOCUSLE.Util;
using Newtonsoft.Json;

namespace FOCUSLE.Model
{
    /// <summary>
    /// JSONファイルに保存するリポジトリ
    /// </summary>
    public class ModelRepository<T> : IModelRepository<T> where T : class, new()
    {
        private readonly string _path;
        private readonly ILogger _logger;
        /// <summary>
        /// Replace makes lists in the file replace the existing values. Without it, a saved
        /// VisibleItems of three entries would be appended to the three defaults, giving six.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented
        };

        public ModelRepository(string path, ILogger logger)
        {
            _path = path;
            _logger = logger;
        }

        public bool Load(ref T obj)
        {
            if (!File.Exists(_path))
            {
                _logger.Info("ModelRepository.Load, not found " + _path);
                // A missing file leaves obj untouched, even when it is null.
                return false;
            }
            try
            {
                if (obj == null)
                {
                    obj = new T();
                }
                // If parsing fails midway, obj keeps whatever was set before the error, and false
                // is returned.
                JsonConvert.PopulateObject(File.ReadAllText(_path), obj, _jsonSettings);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("ModelRepository.Load, " + _path + " " + ex.Message);
                return false;
            }
        }

        public bool Save(T obj)
        {
            try
            {
                // GetFullPath makes a bare file name such as settings.json resolve to a real
                // directory; otherwise GetDirectoryName would return an empty string.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
                File.WriteAllText(_path, JsonConvert.SerializeObject(obj, _jsonSettings));
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("ModelRepository.Save, " + _path + " " + ex.Message);
                return false;
            }
        }
    }
}
