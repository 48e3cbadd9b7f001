/*
 * The three states an expiry date can be in: good, close to expiry, or already expired.
 */
namespace RaltaLor.Model
{
    public enum ExpiryState
    {
        Good,
        CloseToExpiryDate,
        Expired
    }
}
