/*
 * Two members, Payme and Click, with values 0 and 1.
 */
namespace Clients.PayMe.Enums
{
    public enum Service
    {
        Payme,
        Click
    }
}
