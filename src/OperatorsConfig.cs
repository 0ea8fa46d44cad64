/*
 * Sets the operator region as a compile-time constant, China here.
 */
using UnityEngine;

public class OperatorsConfig
{
    public enum Operators
    {
        China = 0,        
        SoutheastAsia = 1,
    }

    public const Operators GameOperators = Operators.China;

}
