using System.Collections.Generic;

/// <summary>
/// The career maps and the map being raced. Created by GameContext.
/// </summary>
public class MapManager
{
    public static MapManager Instance;

    /// <summary>
    /// The career maps, Id equal to the index; only the first starts unlocked.
    /// </summary>
    public List<Map> mapList = new List<Map>();
    /// <summary>
    /// The map the mode panel edits for endless, time trial and free ride.
    /// </summary>
    public Map Temp = new Map { gameMode = Map.GameMode.CAREER, gameWay = Map.GameWay.One, passTime = 60 };
    public Map currentMap;

    public MapManager()
    {
        Instance = this;
        mapList.Add(new Map { sceneId = 0, weather = 0, gameWay = Map.GameWay.One, gameType = Map.GameType.Miss, missNum = 5, passTime = 60, award = 1000 });
        mapList.Add(new Map { sceneId = 1, weather = 1, gameWay = Map.GameWay.Two, gameType = Map.GameType.Prop, yellowCard = 3, greenCard = 2, blueCard = 1, passTime = 90, award = 1500 });
        mapList.Add(new Map { sceneId = 2, weather = 2, gameWay = Map.GameWay.One, gameType = Map.GameType.Distance, distance = 2000, passTime = 90, award = 2000 });
        mapList.Add(new Map { sceneId = 3, weather = 0, gameWay = Map.GameWay.Two, gameType = Map.GameType.Miss, missNum = 10, passTime = 90, award = 2500 });
        mapList.Add(new Map { sceneId = 0, weather = 2, gameWay = Map.GameWay.Two, gameType = Map.GameType.Prop, yellowCard = 5, greenCard = 4, blueCard = 3, passTime = 120, award = 3000 });
        for (int i = 0; i < mapList.Count; i++)
        {
            mapList[i].Id = i;
            mapList[i].gameMode = Map.GameMode.MISS;
            mapList[i].Locked = i != 0;
        }
        currentMap = Temp;
    }
}
