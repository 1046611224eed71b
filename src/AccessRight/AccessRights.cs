namespace SolvoRio.AccessRight.Access
{
    /// <summary>
    /// The rights a user has on a screen (1 = allowed).
    /// </summary>
    public class AccessRights
    {
        public int Print = 0;
    }
}
