public interface ITextTranslate
{
    int id { get; }

    void Translate();
}
