namespace PrineMex.Domain.Enums
{
    public static class AdPropertyTypeExtensions
    {
        /// <summary>
        /// The longest value of the type that AD_PROPERTIES holds (its Value column is nvarchar(1024)).
        /// </summary>
        public static int GetMaxSize(this AdPropertyType type)
        {
            return 1024;
        }
    }
}
