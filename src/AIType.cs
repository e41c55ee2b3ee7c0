/// <summary>
/// How an AI car drives: straight on in its lane, or changing lanes now and then.
/// </summary>
public enum AIType
{
    Vertical,
    Chanage,
}
