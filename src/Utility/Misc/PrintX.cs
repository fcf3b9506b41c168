/*
 * Builds XML-like text by appending tagged values to a buffer; every concat returns the same
 * instance, so calls chain. For example, Instance().concat("a", 1).concat("b", "x") yields
 * <a>1</a><b>x</b>. Arrays and lists are wrapped in a name-List element with one element per item,
 * and ToString returns the accumulated text. Names and values are inserted without escaping.
 */
namespace Prideno.Source.Utility.Misc
{
    using System;
    using System.Collections;
    using Prideno.Properties;

    /// <summary>
    /// PrintX
    /// </summary>
    public class PrintX
    {
        private string m_buffer = "";

        public PrintX()
        {
        }

        //================================================================================
        // PrintX
        //================================================================================

        /// <summary>
        /// Instance
        /// </summary>
        public static PrintX Instance()
        {
            // Every call returns a new builder with an empty buffer; no state is shared between
            // callers.
            return new PrintX();
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            return m_buffer;
        }

        /// <summary>
        /// concat
        /// </summary>
        public PrintX concat(string name,object value)
        {
            return print(name, value);
        }

        /// <summary>
        /// concat
        /// </summary>
        public PrintX concat(object value)
        {
            // A value given without a name is tagged <undef>.
            return print(null, value);
        }

        /// <summary>
        /// concat
        /// </summary>
        public PrintX concat(string name, Array array)
        {
            // concat("n", new[] { 1, 2 }) appends <n-List><n>1</n><n>2</n></n-List>; a null name
            // gives undef-List with undef items.
            string entryName = EnsureValidName(name) + "-List";
            m_buffer += DecorateBeg(entryName);

            foreach(object value in array)
            {
                print(name,value);
            }

            m_buffer += DecorateEnd(entryName);
            return this;
        }

        /// <summary>
        /// concat
        /// </summary>
        public PrintX concat(string name, IList iList)
        {
            string entryName = EnsureValidName(name) + "-List";
            m_buffer += DecorateBeg(entryName);

            foreach (object value in iList)
            {
                print(name, value);
            }

            m_buffer += DecorateEnd(entryName);
            return this;
        }

      

        /// <summary>
        /// print
        /// </summary>
        private PrintX print(string name, object value)
        {
            prepareBufferForOutput();

            // Null becomes "", so a null value prints an empty element such as <x></x>.
            value = value == null ?  "" : value;
            string valueString = "";

            if (value.GetType() == typeof(string))
            {
                valueString = value.ToString();
            }
            else if (value.GetType() == typeof(double))
            {
                // Only boxed doubles go through StringX.FormatDF4; floats, decimals and every
                // other type use their own ToString.
                valueString = StringX.FormatDF4((double)value);
            }
            else
            {
                valueString = value.ToString();
            }

            m_buffer += DecorateValue(name, valueString);
            return this;
        }

        /// <summary>
        /// prepareBufferForOutput
        /// </summary>
        private void prepareBufferForOutput()
        {
        }

        /// <summary>
        /// DecorateValue
        /// </summary>
        private string DecorateValue(string name,string value)
        {
            return DecorateBeg(name) + value  + DecorateEnd(name);
        }

        /// <summary>
        /// DecorateBeg
        /// </summary>
        private string DecorateBeg(string name)
        {
            return "<" + EnsureValidName(name) + ">";
        }

        /// <summary>
        /// DecorateEnd
        /// </summary>
        private string DecorateEnd(string name)
        {
            return "</" + EnsureValidName(name) + ">";
        }

        /// <summary>
        /// EnsureValidName
        /// </summary>
        private string EnsureValidName(string name)
        {
            // Null or empty names become undef, so every tag has a name.
            return string.IsNullOrEmpty(name) ? "undef" : name;
        }


    }
}
