/*
 * Three members; sfUnknown comes first, so it is 0 and is what default(SensFamilyEnum) gives.
 */
namespace WebSensorParser.Verifiers
{
    public enum SensFamilyEnum
    {
        sfUnknown,
        sfT,
        sfP,
    }
}
