namespace Demo.Login
{
    /// <summary>
    /// The settings that the login dialog creates (its field frset) and never uses; what they held is not in the
    /// repository.
    /// </summary>
    public class Setting1s
    {
    }
}
