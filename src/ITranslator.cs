/// <summary>
/// 翻译接口
/// </summary>
public interface ITranslator
{
    bool isShowTranslation { get; set; }
    bool isTranslating { get; set; }
    string translation_msg { get; set; }
    /// <summary>
    /// source_msg, hasTranslation, canTranslation and canshowTips have only getters, so
    /// implementers derive them; the other members need setters.
    /// </summary>
    string source_msg { get; }
    bool hasTranslation { get; }
    float itemheight { get; set; }
    float itemtranslationheight { get; set; }
    string from_lang { get; set; }
    bool canTranslation { get; }
    bool canshowTips { get; }
}
