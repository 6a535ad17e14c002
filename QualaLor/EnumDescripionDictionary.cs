using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using System.Resources;



namespace QualaLor
{
    /// <summary>
    /// Custom Dictionary classype for generating descriptions 
    /// based on <typeparam name="TEnum"/> enum type.
    /// </summary>
    /// <typeparam name="TEnum">Generic TEnum, but must be <see cref="System.Enum"/></typeparam>
    public class EnumDescripionDictionary<TEnum> : Dictionary<TEnum, string> where TEnum : struct, IComparable, IConvertible, IFormattable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumDescripionDictionary{TEnum}"/> class.
        /// Loops through values of <typeparam name="TEnum"/> enum. Then attempting to find 
        /// the enumerator type's <see cref="System.ComponentModel.DescriptionAttribute"/>
        /// attribute, which is a class type that holds a Description. If found, the 
        /// description string is added to the dictionary, if not it simply adds the string 
        /// of the corresponding enumerator's name.
        /// </summary>
        /// <exception cref="System.NotSupportedException"></exception>
        public EnumDescripionDictionary()
        {
            // The generic constraint also admits non-enum structs such as int, so this runtime
            // check is what rejects them.
            if (!typeof(TEnum).IsEnum)
            {
                throw new NotSupportedException("Generic parameter T must be of type Enum.");
            }

            // The public static fields of an enum are exactly its named members; the instance
            // field holding the value is excluded by BindingFlags.Static.
            FieldInfo[] fieldArr = typeof(TEnum).GetFields(BindingFlags.Static | BindingFlags.Public);

            // Two members sharing one underlying value parse to the same key, so Add throws
            // ArgumentException for the second of them.
            foreach(FieldInfo field in fieldArr)
            {
                DescriptionAttribute descriptionAttributesArr = field.GetCustomAttribute<DescriptionAttribute>();

                if(descriptionAttributesArr != null)
                {
                    String strDescricao = descriptionAttributesArr.Description;

                    // When the description fails this check, the member name is used instead, so
                    // every member maps to some text.
                    if(strDescricao.EStringNaoNulaENaoVazia())
                    {
                        this.Add((TEnum)Enum.Parse(typeof(TEnum), field.Name), strDescricao);
                        continue;
                    }
                }
                this.Add((TEnum)Enum.Parse(typeof(TEnum), field.Name), field.Name);
            }
        }

        /// <summary>
        /// Disables the 'Remove' Dictionary Method.
        /// </summary>
        /// <param name="key">A key of type <typeparamref name="TEnum"/>.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        public new void Remove(TEnum key)
        {
            // Hiding with new only affects calls made through this type; calls through Dictionary
            // or IDictionary reach the base Remove.
            throw new InvalidOperationException(String.Format("Items may not be removed " +
                "from this dictionary as type '{0}' has not changed.", typeof(TEnum).Name));
        }
    }
}
