/// <summary>
/// Named float delays of zero, minus one and one, held in reassignable static fields.
/// </summary>
public class EnumMessageDelay
{
    public static float IMMEDIATE = 0;              // Execute immediately
    public static float NEXT_UPDATE = -1.0f;
    public static float ONE_SECOND = 1.0f;
 }
