/// <summary>
/// The four lanes, in the order of RoadSetting.roadWay. Left is the same lane as One. On a two-way
/// map lanes One and Two are the oncoming pair.
/// </summary>
public enum Way
{
    One,
    Two,
    Three,
    Foure,
    Left = One,
}
