namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// The parent configuration handed to every settings model and option list.
    /// </summary>
    public class Configuration
    {
    }
}
