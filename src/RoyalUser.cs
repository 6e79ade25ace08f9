/*
 * Plain data holder pairing a login name with a password hash.
 */
namespace TaltaBex
{
  public class RoyalUser
  {
    public RoyalUser()
    {
    }


    public string Login { get; set; }


    public string PasswordHash { get; set; }
  }
}
