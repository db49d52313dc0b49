using System;
using System.Collections.Generic;
using System.Reflection;
using A;
using UnityEngine;

/// <summary>
/// Keeps the game's SharedState across runs in PlayerPrefs: Update loads it, Save writes it. Each
/// public field SharedState declares of a plain kind (number, flag, text, enumeration, date,
/// fixed-point XP, the currencies BQ, and the fixed-size int and bool arrays as comma-joined
/// text) is kept under "SharedState." and its name, and so are the rule set (FJ's own Serialize),
/// the queued server reports (one a line) and the missions' completed flags (a '1' or '0' per
/// mission, maps joined by commas); fields of other kinds (other lists, tables) are
/// not kept, nor the flags a run sets for itself (RunFields). A field with no saved value keeps
/// the value it has.
/// </summary>
public class SharedStateManager
{
    private const string KeyPrefix = "SharedState.";

    /// <summary>
    /// Set anew by every run: the start's checks for the daily reward and a new version, and the
    /// opponent's rule set of a multiplayer battle.
    /// </summary>
    private static readonly string[] RunFields = { "CheckForRewards", "CheckForUpdates", "NetworkItemManager" };

    private readonly Game game;

    public SharedStateManager(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Loads the saved values into the game's current SharedState.
    /// </summary>
    public void Update()
    {
        SharedState state = game.SharedState;
        foreach (FieldInfo field in typeof(SharedState).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            string key = KeyPrefix + field.Name;
            // Update runs once, at the program's start (Game.InitShared): the first stage is the
            // one the first scene's SharedState names (Game.Update loads it), not the name saved
            // before the last scene change, which belongs to another scene.
            if (!PlayerPrefs.HasKey(key) || field.Name == "NextStageName" || Array.IndexOf(RunFields, field.Name) >= 0)
            {
                continue;
            }
            Type type = field.FieldType;
            if (type == typeof(int))
            {
                field.SetValue(state, PlayerPrefs.GetInt(key));
            }
            else if (type == typeof(bool))
            {
                field.SetValue(state, PlayerPrefs.GetInt(key) != 0);
            }
            else if (type == typeof(float))
            {
                field.SetValue(state, PlayerPrefs.GetFloat(key));
            }
            else if (type == typeof(string))
            {
                field.SetValue(state, PlayerPrefs.GetString(key));
            }
            else if (type.IsEnum)
            {
                field.SetValue(state, Enum.ToObject(type, PlayerPrefs.GetInt(key)));
            }
            else if (type == typeof(long))
            {
                field.SetValue(state, long.Parse(PlayerPrefs.GetString(key)));
            }
            else if (type == typeof(DateTime))
            {
                field.SetValue(state, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))));
            }
            else if (type == typeof(XP))
            {
                field.SetValue(state, new XP(PlayerPrefs.GetInt(key), true));
            }
            else if (type == typeof(BQ))
            {
                ((BQ)field.GetValue(state)).Set(PlayerPrefs.GetInt(key));
            }
            else if (type == typeof(FJ))
            {
                ((FJ)field.GetValue(state)).Deserialize(PlayerPrefs.GetString(key));
            }
            else if (type == typeof(LinkedList<string>))
            {
                foreach (string message in PlayerPrefs.GetString(key).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    ((LinkedList<string>)field.GetValue(state)).AddLast(message);
                }
            }
            else if (type == typeof(List<PJ>))
            {
                // The lists keep their size (SharedState.Awake); saved flags fill them from the start.
                List<PJ> lists = (List<PJ>)field.GetValue(state);
                string[] maps = PlayerPrefs.GetString(key).Split(',');
                for (int map = 0; map < maps.Length && map < lists.Count; map++)
                {
                    List<VJ> missions = lists[map].get_C();
                    for (int i = 0; i < maps[map].Length && i < missions.Count; i++)
                    {
                        missions[i].Completed = maps[map][i] == '1';
                    }
                }
            }
            else if (type == typeof(int[]) || type == typeof(bool[]))
            {
                // The array keeps its size; saved entries fill it from the start.
                Array array = (Array)field.GetValue(state);
                string[] parts = PlayerPrefs.GetString(key).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < parts.Length && i < array.Length; i++)
                {
                    array.SetValue(type == typeof(int[]) ? (object)int.Parse(parts[i]) : parts[i] == "1", i);
                }
            }
        }
    }

    /// <summary>
    /// Writes the game's current SharedState and saves PlayerPrefs.
    /// </summary>
    public void Save()
    {
        SharedState state = game.SharedState;
        foreach (FieldInfo field in typeof(SharedState).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            string key = KeyPrefix + field.Name;
            Type type = field.FieldType;
            object value = field.GetValue(state);
            if (Array.IndexOf(RunFields, field.Name) >= 0)
            {
                continue;
            }
            if (type == typeof(int))
            {
                PlayerPrefs.SetInt(key, (int)value);
            }
            else if (type == typeof(bool))
            {
                PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
            }
            else if (type == typeof(float))
            {
                PlayerPrefs.SetFloat(key, (float)value);
            }
            else if (type == typeof(string))
            {
                // A null text is kept as empty.
                PlayerPrefs.SetString(key, (string)value ?? string.Empty);
            }
            else if (type.IsEnum)
            {
                PlayerPrefs.SetInt(key, Convert.ToInt32(value));
            }
            else if (type == typeof(long))
            {
                PlayerPrefs.SetString(key, ((long)value).ToString());
            }
            else if (type == typeof(DateTime))
            {
                PlayerPrefs.SetString(key, ((DateTime)value).ToBinary().ToString());
            }
            else if (type == typeof(XP))
            {
                PlayerPrefs.SetInt(key, ((XP)value).iValue);
            }
            else if (type == typeof(BQ))
            {
                PlayerPrefs.SetInt(key, ((BQ)value).GetValue());
            }
            else if (type == typeof(FJ))
            {
                PlayerPrefs.SetString(key, ((FJ)value).Serialize());
            }
            else if (type == typeof(LinkedList<string>))
            {
                PlayerPrefs.SetString(key, string.Join("\n", (LinkedList<string>)value));
            }
            else if (type == typeof(List<PJ>))
            {
                PlayerPrefs.SetString(key, string.Join(",", ((List<PJ>)value).ConvertAll(missions => string.Concat(missions.get_C().ConvertAll(mission => mission.Completed ? "1" : "0")))));
            }
            else if (type == typeof(int[]))
            {
                PlayerPrefs.SetString(key, string.Join(",", (int[])value));
            }
            else if (type == typeof(bool[]))
            {
                PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll((bool[])value, b => b ? "1" : "0")));
            }
        }
        PlayerPrefs.Save();
    }
}
