/*
 * Extension helpers that turn SDK attributes and infrastructure DTOs into the public AttributeInfo
 * and TableInfo descriptions, map restriction states to zoom states, and pull a property name out
 * of a selector lambda. The ToAttributeInfo overloads differ only in where FormatDataType and
 * LinkSource come from. Each overload builds a LeafAttributeInfo and takes its parent key from an
 * optional group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.SDK.Core.Internal
{
    internal static class Extensions
    {
        public static AttributeZoomState ToZoomState(this AttributeRestrictionState restrictionState)
        {
            // None maps to not zoomed, Restricted to several values, and RestrictedToConstant to
            // one value. Any other value throws ArgumentException.
            switch (restrictionState)
            {
                case AttributeRestrictionState.None: return AttributeZoomState.NotZoomed;
                case AttributeRestrictionState.Restricted: return AttributeZoomState.ZoomedOnSeveralValues;
                case AttributeRestrictionState.RestrictedToConstant: return AttributeZoomState.ZoomedOnOneValue;
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// The format type is derived from TValue by the attribute factory, and LinkSource stays
        /// null.
        /// </summary>
        public static AttributeInfo ToAttributeInfo<TValue>(this JalvoNixAttribute<TValue> attribute, IAttributeGroup parent)
        {
            return new LeafAttributeInfo
            {
                Name = attribute.Name,
                Key = attribute.AttributeKey,
                IsGroup = false,
                Parent = parent == null ? (AttributeKey?)null : parent.AttributeKey,
                FormatDataType = JalvoNix.SDK.Core.AttributeFactory.GetFormatDataType<TValue>(),
                LinkSource = null
            };
        }

        public static AttributeInfo ToAttributeInfo<TValue>(this JalvoNixAttribute<TValue> attribute, FormatDataType formatDataType, IAttributeGroup parent)
        {
            return new LeafAttributeInfo
            {
                Name = attribute.Name,
                Key = attribute.AttributeKey,
                IsGroup = false,
                Parent = parent == null ? (AttributeKey?)null : parent.AttributeKey,
                FormatDataType = formatDataType,
                LinkSource = null
            };
        }

        /// <summary>
        /// For non-generic attributes the caller supplies the format type and an optional
        /// link-source key.
        /// </summary>
        public static AttributeInfo ToAttributeInfo(this JalvoNixAttribute attribute, IAttributeGroup parent, AttributeKey? sourceAttributeKey, FormatDataType formatDataType)
        {
            return new LeafAttributeInfo
            {
                Name = attribute.Name,
                Key = attribute.AttributeKey,
                IsGroup = false,
                Parent = parent == null ? (AttributeKey?)null : parent.AttributeKey,
                FormatDataType = formatDataType,
                LinkSource = sourceAttributeKey
            };
        }

        /// <summary>
        /// An iterator, so nothing is converted until enumeration, and each enumeration builds
        /// fresh info objects from the source.
        /// </summary>
        public static IEnumerable<AttributeInfo> ToAttributeInfos(this IEnumerable<AttributeDto> attributeDtos)
        {
            foreach (AttributeDto attributeDto in attributeDtos)
            {
                if (attributeDto.IsGroup)
                {
                    // Groups get no LinkSource or FormatDataType, because AttributeGroupInfo has
                    // neither.
                    yield return new AttributeGroupInfo
                                     {
                                         Key = attributeDto.Key,
                                         Name = attributeDto.Name,
                                         IsGroup = attributeDto.IsGroup,
                                         Parent = attributeDto.Parent
        };
                }
                else
                {
                    yield return new LeafAttributeInfo
                    {
                        Key = attributeDto.Key,
                        Name = attributeDto.Name,
                        IsGroup = attributeDto.IsGroup,
                        Parent = attributeDto.Parent,
                        LinkSource = attributeDto.LinkSource,
                        FormatDataType = attributeDto.FormatDataType
                    };
                }
            }
        }

        public static IEnumerable<TableInfo> ToTableInfos(this IEnumerable<TableDto> tableDtos)
        {
            // Also lazy: each TableDto yields one TableInfo with its fields copied as they are.
            return tableDtos.Select(t => new TableInfo { Key = t.TableKey, Name=t.Name, Description=t.Description, TableClass = t.TableClass, PublicationTimestamp = t.PublicationTimestamp });
        }


        /// <summary>
        /// Returns the name of the outermost member in the body, or an empty string when the body
        /// is not a member access, possibly wrapped in conversions. For x =&gt; (object)x.Count the
        /// walk goes Lambda, Convert, MemberAccess and yields Count, while x =&gt; x.A.B yields B.
        /// </summary>
        public static string ExtractPropertyName(this LambdaExpression lambdaExpression)
        {
            string result = ExtractPropertyNameInternal(lambdaExpression);
            return result;
        }
        private static string ExtractPropertyNameInternal( Expression expression )
        {
            string result = string.Empty;
            if (expression.NodeType == ExpressionType.Lambda)
            {
                LambdaExpression lambdaExpression = (LambdaExpression)expression;
                result = ExtractPropertyNameInternal( lambdaExpression.Body);
            }
            // This is not an else branch, but a Lambda node never matches the checks below, so the
            // result taken from its body is kept.
            if (expression.NodeType == ExpressionType.MemberAccess)
            {
                MemberExpression memberExpression = (MemberExpression)expression;
                result = memberExpression.Member.Name;
            }
            else if (expression.NodeType == ExpressionType.Convert)
            {
                // Convert nodes appear when a property is cast, such as a value type boxed in an
                // object-returning selector, and are unwrapped to reach the member.
                UnaryExpression unaryExpression = (UnaryExpression)expression;
                result = ExtractPropertyNameInternal(unaryExpression.Operand);
            }
            return result;
        }
    }
}
