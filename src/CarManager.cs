using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage's cars, one per vehicle prefab, and the one chosen. Created by GameContext.
/// </summary>
public class CarManager
{
    public static CarManager Instance;

    public List<Car> carList = new List<Car>();
    public Car currentCar;
    /// <summary>
    /// The colour shown on the current car, a preview until ApplyColor saves it.
    /// </summary>
    public Color currentColor;

    public CarManager(int count)
    {
        Instance = this;
        for (int i = 0; i < count; i++)
        {
            carList.Add(new Car(i));
        }
        currentCar = carList[0];
        currentColor = currentCar.Color;
    }

    /// <summary>
    /// Makes the next car current, the first after the last, and returns it.
    /// </summary>
    public Car GetNextCar()
    {
        currentCar = carList[(currentCar.id + 1) % carList.Count];
        return currentCar;
    }

    /// <summary>
    /// Makes the previous car current, the last before the first, and returns it.
    /// </summary>
    public Car GetPreCar()
    {
        currentCar = carList[(currentCar.id + carList.Count - 1) % carList.Count];
        return currentCar;
    }
}
