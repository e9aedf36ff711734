/// <summary>
/// 広告設定JSONの1行 (LitJson で読む)
/// </summary>
public class WWWAdsData {
    /// <summary>
    /// LitJson fills these public fields by name, so each must match its JSON key.
    /// </summary>
    public string adType;
    public double number;
    public double switchTime;
    public int rateNend;
    public int rateZucks;
    public int frequency;
    public double interval;
    public int rateIm;
}
