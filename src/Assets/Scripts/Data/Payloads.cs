/*
 * Declares a public class that has no members.
 */
using Assets.Scripts.Data.Enums;

namespace Assets.Scripts.Data
{
    public class Payloads
    {
    }
}
