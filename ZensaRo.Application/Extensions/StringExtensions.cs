/*
 * Converts property names to snake_case, either through ResolvePropertyName, which has the shape
 * of FluentValidation's property-name resolver (type, member, expression), or through
 * GetSerializedName for a plain name. Also adds AsBool, which reads the flag "E" as true.
 */
using System;
using System.Collections.Generic;
using FluentValidation;
using FluentValidation.Internal;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace ZensaRo.Application.Extensions
{
    public class SnakeCasePropertyResolver
    {
        public static string ResolvePropertyName(Type type, MemberInfo memberInfo, LambdaExpression expression) {
            return SnakeCasePropertyResolver.ToSnakeCase(DefaultPropertyNameResolver(type, memberInfo, expression));
        }

        private static string DefaultPropertyNameResolver(Type type, MemberInfo memberInfo, LambdaExpression expression) {
            if (expression == null) {
                if (memberInfo == null)
                    return null;
                return memberInfo.Name;
            }
            // When an expression is given, its property chain supplies the full property path.
            // Only an empty chain falls back to memberInfo, and the result is null when both are
            // missing.
            PropertyChain propertyChain = PropertyChain.FromExpression(expression);
            if (propertyChain.Count > 0)
                return propertyChain.ToString();
            if (memberInfo == null)
                return null;
            return memberInfo.Name;
        }

        public string GetSerializedName(string propertyName)
        {
            return SnakeCasePropertyResolver.ToSnakeCase(propertyName);
        }

        public static string ToSnakeCase(string propertyName)
        {
            if (propertyName == null) return string.Empty;

            var words = new List<string>();
            var currentWord = new StringBuilder();

            foreach (var c in propertyName)
            {
                // Every uppercase letter after the first character starts a new word, so
                // consecutive capitals split apart: "KdvTutari" gives "kdv_tutari" and "IDNo"
                // gives "i_d_no".
                if (char.IsUpper(c) && currentWord.Length > 0)
                {
                    words.Add(currentWord.ToString());
                    currentWord.Clear();
                }
                currentWord.Append(char.ToLower(c));
            }

            if (currentWord.Length > 0)
            {
                words.Add(currentWord.ToString());
            }

            return string.Join("_", words.ToArray());
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Exact, case-sensitive match: only "E" is true; "e", null and anything else are false.
        /// </summary>
        public static Boolean AsBool(this string value) => value == "E";
    }
}
