/*
 * Base for mediation settings: a string dictionary of extras that only subclasses can set, plus
 * the builder class names each subclass must give for Android and iOS.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        protected MediationExtras(){}

        // extras
        public Dictionary<string, string> Extras { get; protected set; }

        public abstract String AndroidMediationExtraBuilderClassName { get; }

        public abstract String IOSMediationExtraBuilderClassName { get; }
    }
}
