/*
 * Creates localizers that wrap a Localizer built from the kernel's language provider, and keeps
 * one per thread for GetCurrentThreadLocalizer. Each factory-made localizer comes wrapped so that
 * disposing it disposes the inner localizer and then calls Destroy, which drops it from the thread
 * cache. Called directly, Destroy disposes only localizers that were not made here.
 */
using System;
using Castle.MicroKernel;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Infrastructure.Localization.Impl
{
    public class LocalizerFactory : ILocalizerFactory
    {
        private readonly IKernel kernel;

        /// <summary>
        /// Se usa para que en un mismo thread, se vaya reutilizando el mismo localizador siempre
        /// </summary>
        [ThreadStatic] private static ILocalizer currentThreadLocalizer;

        /// <summary>
        /// Shared by all threads. A change affects only localizers created afterwards; the
        /// thread-cached one keeps its language.
        /// </summary>
        private string languageCode;

        public LocalizerFactory(IKernel kernel)
        {
            this.kernel = kernel;
            languageCode = Language.DEFAULT.Code;
        }

        public void SetLanguageForNewLocalizers(string languageCode)
        {
            this.languageCode = languageCode;
        }

        public ILocalizer GetCurrentThreadLocalizer()
        {
            // Created on the first call from each thread and reused until it is disposed.
            return currentThreadLocalizer ?? (currentThreadLocalizer = CreateLocalizer());
        }

        private ILocalizer CreateLocalizer()
        {
            var localizer = new FactoryCreatedLocalizer(new Localizer(kernel.Resolve<ILanguageProvider>()), this);
            localizer.SetLanguageCode(languageCode);
            return localizer;
        }

        public ILocalizer GetLocalizer(string languageCode)
        {
            // Created with the factory's language and then switched to the requested one. It isn't
            // cached, so the caller owns it and must dispose it.
            var localizer = CreateLocalizer();
            localizer.SetLanguageCode(languageCode);
            return localizer;
        }

        public void Destroy(ILocalizer localizer)
        {
            // Wrappers are skipped because their Dispose is what called this method, and disposing
            // one again would loop back here.
            if (!(localizer is FactoryCreatedLocalizer))
            {
                localizer.Dispose();
            }

            if (currentThreadLocalizer == localizer)
            {
                currentThreadLocalizer = null;
            }
        }

        private class FactoryCreatedLocalizer : ILocalizer
        {
            private readonly ILocalizer inner;
            private readonly ILocalizerFactory factory;

            public FactoryCreatedLocalizer(ILocalizer inner, ILocalizerFactory factory)
            {
                this.inner = inner;
                this.factory = factory;
            }

            public void SetLanguageCode(string code)
            {
                inner.SetLanguageCode(code);
            }

            public string Translate(string key)
            {
                return inner.Translate(key);
            }

            public string this[string key] => inner[key];

            public Language CurrentLanguage => inner.CurrentLanguage;

            public void Dispose()
            {
                inner.Dispose();
                factory.Destroy(this);
            }
        }
    }
}
