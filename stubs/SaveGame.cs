// Working replacement of SaveGameFree's SaveGame (not served by any registry here): each key is
// saved as one JSON file in the folder that SavePath names.
using System.IO;
using System.Text.Json;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        public static string SavePath = "saves";
        static JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(SavePath);
            File.WriteAllText(Path.Combine(SavePath, identifier + ".json"), JsonSerializer.Serialize(obj, Options));
        }

        public static T Load<T>(string identifier)
        {
            return Load(identifier, default(T));
        }

        // A key never saved loads the default.
        public static T Load<T>(string identifier, T defaultValue)
        {
            string file = Path.Combine(SavePath, identifier + ".json");
            return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file), Options) : defaultValue;
        }
    }
}
