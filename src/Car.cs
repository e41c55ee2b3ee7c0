using UnityEngine;

/// <summary>
/// One vehicle of the garage: its shop state, paint and upgrade levels. Stats come from the
/// GameData rows of its id; levels start at 0.
/// </summary>
public class Car
{
    public int id;
    public string name;
    public int price;
    public bool Locked;
    public Color Color = Color.white;

    public int SpeedLevel;
    public int BrakeLevel;
    public int FuelLevel;
    public int AccLevel;

    /// <summary>
    /// Only the first car is unlocked.
    /// </summary>
    public Car(int id)
    {
        this.id = id;
        name = GameData.carName[id];
        price = GameData.carPrice[id];
        Locked = id != 0;
    }

    public int MaxSpeed { get { return Stat(GameData.carBaseSpeed[id], GameData.carSpeed[id], SpeedLevel); } }
    public int Brake { get { return Stat(GameData.carBaseBrake[id], GameData.carBrake[id], BrakeLevel); } }
    public int Fuel { get { return Stat(GameData.carBaseFuel[id], GameData.carFuel[id], FuelLevel); } }
    public int Acc { get { return Stat(GameData.carBaseAcc[id], GameData.carAcc[id], AccLevel); } }

    // At the top level the next stat is the current one.
    public int NextMaxSpeed { get { return Stat(GameData.carBaseSpeed[id], GameData.carSpeed[id], Next(GameData.carSpeed[id], SpeedLevel)); } }
    public int NextBrake { get { return Stat(GameData.carBaseBrake[id], GameData.carBrake[id], Next(GameData.carBrake[id], BrakeLevel)); } }
    public int NextFuel { get { return Stat(GameData.carBaseFuel[id], GameData.carFuel[id], Next(GameData.carFuel[id], FuelLevel)); } }
    public int NextAcc { get { return Stat(GameData.carBaseAcc[id], GameData.carAcc[id], Next(GameData.carAcc[id], AccLevel)); } }

    // The price of the next upgrade, 0 at the top level.
    public int NextSpeedCoins { get { return Price(GameData.carSpeed[id], GameData.maxspeed, SpeedLevel); } }
    public int NextBrakeCoins { get { return Price(GameData.carBrake[id], GameData.brake, BrakeLevel); } }
    public int NextFuelCoins { get { return Price(GameData.carFuel[id], GameData.fuel, FuelLevel); } }
    public int NextAccCoins { get { return Price(GameData.carAcc[id], GameData.acc, AccLevel); } }

    static int Stat(int baseValue, int[] table, int level)
    {
        return level == 0 ? baseValue : table[level - 1];
    }

    static int Next(int[] table, int level)
    {
        return level < table.Length ? level + 1 : level;
    }

    static int Price(int[] table, int[] prices, int level)
    {
        return level < table.Length ? prices[level] : 0;
    }
}
