/*
 * Extension methods that pick a uniformly random element of a sequence, optionally with a
 * caller-supplied Random; an empty sequence makes ElementAt throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Statki.Common
{
    public static class EnumerableExtensions
    {
        public static T RandomElement<T>(this IEnumerable<T> enumerable)
        {
            return enumerable.RandomElementUsing(new Random());
        }

        public static T RandomElementUsing<T>(this IEnumerable<T> enumerable, Random rand)
        {
            int index = rand.Next(0, enumerable.Count());
            return enumerable.ElementAt(index);
        }
    }
}
