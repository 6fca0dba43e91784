/*
 * Outcomes of an Adjust purchase verification: passed, failed, unknown or not verified.
 */
namespace com.adjust.sdk.purchase
{
    public enum ADJPVerificationState
    {
        ADJPVerificationStatePassed,
        ADJPVerificationStateFailed,
        ADJPVerificationStateUnknown,
        ADJPVerificationStateNotVerified,
    };
}
