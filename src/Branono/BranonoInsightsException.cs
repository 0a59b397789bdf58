namespace Branono
{
    /// <summary>
    /// Class used to throw any exception regarding the Insights service of the project Branono.
    /// </summary>
    public class BranonoInsightsException 
        : BranonoLibraryException
    {
        public BranonoInsightsException(string message) : base(message)
        {
        }
    }
}
