/// <summary>
/// Two display modes, normal and always, for ads.
/// </summary>
public enum AdsMode {
    normal,
    always
}
