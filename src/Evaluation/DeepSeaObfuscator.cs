/*
 * Defines a sealed attribute class that keeps the single string passed to its constructor.
 */
using System;


namespace Evaluation
{
    sealed class DeepSeaObfuscator : Attribute
    {
       
        internal readonly string Warning;

        internal DeepSeaObfuscator (string ar)
        {

            Warning = ar;
        }

    }
}
