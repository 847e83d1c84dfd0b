/*
 * Maps request paths to handler types, with an optional default type for paths that have no entry.
 * Keys are stored and looked up without trailing slashes.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure.Http
{
    public class RouteTable
    {
        private readonly IDictionary<string, Type> pathToHandlerType;
        private Type defaultHandlerType;

        public RouteTable()
        {
            pathToHandlerType = new Dictionary<string, Type>();
        }

        public RouteTable Add<T>(string path) where T : IHttpHandler
        {
            // A later Add for the same normalized path replaces the earlier type.
            pathToHandlerType[NormalizePath(path)] = typeof(T);
            return this;
        }

        public RouteTable Add(string path, Type handlerType)
        {
            pathToHandlerType[NormalizePath(path)] = handlerType;
            return this;
        }

        public RouteTable Default<T>() where T : IHttpHandler
        {
            defaultHandlerType = typeof(T);
            return this;
        }

        public Type GetHandlerType(string path)
        {
            var normalizedPath = NormalizePath(path);
            if (!pathToHandlerType.ContainsKey(normalizedPath))
            {
                // Returns null when no default was set.
                return defaultHandlerType;
            }
            return pathToHandlerType[normalizedPath];
        }

        public IDictionary<string, Type> GetAll()
        {
            // Returns the live dictionary, so changes made through it affect routing.
            return pathToHandlerType;
        }

        private static string NormalizePath(string path)
        {
            // Removes every trailing slash: "/api/" and "/api" share a key, and "/" becomes the
            // empty key. Matching is case-sensitive.
            return path.TrimEnd('/');
        }
    }
}
