/*
 * Copies public instance property values from one object to another of possibly different type,
 * pairing properties by equal name and identical type. Both Map overloads fetch the pair list for
 * the (TSource, TTarget) key from a shared concurrent cache, building it with BuildMap on first
 * use, then copy each value by reflection; one creates a new TTarget, the other fills a given one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// Простой маппер объектов без дополнительных зависимостей.
    /// Сопоставляет свойства по имени и типу, кэширует карты отображения для переиспользования.
    /// </summary>
    public static class ObjectMapper
    {
        /// <summary>
        /// Keyed by the generic type arguments, not the runtime types, so a source passed as a base
        /// type or interface maps only that type's properties.
        /// </summary>
        private static readonly ConcurrentDictionary<(Type, Type), List<PropertyMap>> _cache = new ConcurrentDictionary<(Type, Type), List<PropertyMap>>();

        /// <summary>
        /// Создаёт новый экземпляр TTarget и копирует в него совпадающие по имени и типу свойства из source.
        /// </summary>
        public static TTarget Map<TSource, TTarget>(TSource source) where TTarget : new()
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            // GetOrAdd may run BuildMap more than once when threads race on a new pair, but only
            // one list is stored.
            var map = _cache.GetOrAdd((typeof(TSource), typeof(TTarget)), _ => BuildMap(typeof(TSource), typeof(TTarget)));
            var target = new TTarget();
            foreach (var propertyMap in map)
            {
                // Values are assigned as is, so reference-type properties end up sharing the same
                // object in source and target.
                var value = propertyMap.Source.GetValue(source);
                propertyMap.Target.SetValue(target, value);
            }
            return target;
        }

        private static List<PropertyMap> BuildMap(Type sourceType, Type targetType)
        {
            // Only target properties with a setter qualify; source properties without a getter are
            // skipped below.
            var targetProperties = targetType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite)
                .ToDictionary(p => p.Name, p => p);

            var map = new List<PropertyMap>();
            foreach (var sourceProp in sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sourceProp.CanRead)
                    continue;
                if (!targetProperties.TryGetValue(sourceProp.Name, out var targetProp))
                    continue;
                // Exact type equality is required, so int to long or int to int? is skipped rather
                // than converted.
                if (targetProp.PropertyType != sourceProp.PropertyType)
                    continue;

                map.Add(new PropertyMap(sourceProp, targetProp));
            }
            return map;
        }

        /// <summary>
        /// Запись из исходного объекта в уже существующий целевой объект
        /// </summary>
        public static void Map<TSource, TTarget>(TSource source, TTarget target)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));
            if (target is null)
                throw new ArgumentNullException(nameof(target));

            var map = _cache.GetOrAdd((typeof(TSource), typeof(TTarget)), _ => BuildMap(typeof(TSource), typeof(TTarget)));
            foreach (var propertyMap in map)
            {
                var value = propertyMap.Source.GetValue(source);
                propertyMap.Target.SetValue(target, value);
            }
        }
        private sealed class PropertyMap
        {
            public PropertyInfo Source { get; }
            public PropertyInfo Target { get; }

            public PropertyMap(PropertyInfo source, PropertyInfo target)
            {
                Source = source;
                Target = target;
            }
        }
    }
}
