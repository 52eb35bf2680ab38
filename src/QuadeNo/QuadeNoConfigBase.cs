/*
 * Shared contract for config tables loaded from a file path or from text.
 */
namespace QuadeNo
{
    public abstract class QuadeNoConfigBase
    {
        public abstract bool LoadConfigFromFile(string strFile);

        public abstract bool LoadConfigFromText(string text); 
    }
}
