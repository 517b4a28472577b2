/*
 * Helpers that list an enum's values, read an attribute from one enum member, and pick a member by
 * a position that wraps around.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class EnumExtensions
    {
        public static IList<T> ToList<T>() where T : struct
        {
            // Values come in Enum.GetValues order, which sorts by underlying value rather than by
            // declaration order.
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }

        public static TAttribute GetAttribute<TAttribute>(this Enum value)
            where TAttribute : Attribute
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            // Looks up the field for the member's name. SingleOrDefault gives null when the
            // attribute is absent and throws when the member carries it more than once.
            var attribute = type
                .GetRuntimeField(name)
                .GetCustomAttributes(false)
                .OfType<TAttribute>()
                .SingleOrDefault();
            return attribute;
        }

        public static T GetEnumInstanceByIndex<T>(int index) where T : struct
        {
            var enumInstances = ToList<T>();
            // The index wraps around: with three members, index 4 gives 4 % 3 = 1, the second
            // member. A negative index gives a negative remainder, and the list lookup then
            // throws.
            var normalizedIndex = index % enumInstances.Count;
            return enumInstances[normalizedIndex];
        }
    }
}
