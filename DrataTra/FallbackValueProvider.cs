/*
 * Defines an ItemBase variant whose Cardinality getter returns ViewMode2.Single and whose Content
 * getter returns null.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Runtime.CompilerServices;

namespace DrataTra
{
    internal sealed class FallbackValueProvider : ItemBase
    {
        [SpecialName]
        public override ViewMode2 Cardinality
        { get {
            return ViewMode2.Single;
        } }

        [SpecialName]
        public override object Content
        { get {
            return null;
        } }

        public FallbackValueProvider()
        {
        }

        /// <summary>
        /// Passes both arguments unchanged to the ItemBase constructor and stores nothing itself.
        /// </summary>
        public FallbackValueProvider(ResultCode e, string uri)
            : base(e, uri)
        {
        }
    }
}
