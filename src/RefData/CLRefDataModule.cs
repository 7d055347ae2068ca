// RefData loader: reads every table from the one JSON file Resources/Data/RefData.json.
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace RefData
{
    public static class CLRefDataModule
    {
        private class Root
        {
            public Actor[] Actors { get; init; }
            public Building[] Buildings { get; init; }
            public Item[] Items { get; init; }
            public Level[] Levels { get; init; }
            public Guide[] Guides { get; init; }
            public Music[] Musics { get; init; }
            public SFX[] SFXs { get; init; }
            public General General { get; init; }
        }

        public static void Init(object arg)
        {
            var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
            var root = JsonSerializer.Deserialize<Root>(Resources.Load<TextAsset>("Data/RefData").text, options);
            RefTable<Actor>.map = root.Actors.ToDictionary(r => r.Id);
            RefTable<Building>.map = root.Buildings.ToDictionary(r => r.Id);
            RefTable<Item>.map = root.Items.ToDictionary(r => r.Id);
            RefTable<Level>.map = root.Levels.ToDictionary(r => r.Id);
            RefTable<Guide>.map = root.Guides.ToDictionary(r => r.Id);
            RefTable<Music>.map = root.Musics.ToDictionary(r => r.Id);
            RefTable<SFX>.map = root.SFXs.ToDictionary(r => r.Id);
            GeneralTable.Instance = root.General;
        }

        // 数组列越界时返回默认值
        internal static T At<T>(T[] list, int j)
        {
            return (uint)j < (uint)list.Length ? list[j] : default;
        }
    }
}
