/*
 * Tells whether a compliance test belongs to a given test category.
 */
using System;

namespace Sytavio.Sidekick.Compliance
{
    interface ICategorizer
    {
        Boolean BelongsTo(TestCategory category, ComplianceTest test);
    }
}
