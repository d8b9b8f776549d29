/*
 * Classifies typed characters and parses text for numeric input. Each character test widens the
 * previous one: digits and a few extra codes, then a decimal point, then a minus sign. Parsing
 * trims whitespace and then calls decimal.TryParse.
 */
using System;

internal abstract class NumericInputValidator {
   protected NumericInputValidator() {
   }

   public virtual bool IsIntegerChar(char c) {
      if (char.IsDigit(c)) {
         return true;
      }
      // Besides digits, character codes 8 and 7 and a space also pass.
      if ((c == 8) || (c == 7) || (c == ' ')) {
         return true;
      }
      return false;
   }

   public virtual bool IsDecimalChar(char c) {
      if (this.IsIntegerChar(c)) {
         return true;
      }
      if (c == '.') {
         return true;
      }
      return false;
   }

   public virtual bool IsSignedDecimalChar(char c) {
      if (this.IsDecimalChar(c)) {
         return true;
      }
      if (c == '-') {
         return true;
      }
      return false;
   }

   public virtual bool IsNumericChar(char c, bool allowNegative) {
      if (allowNegative) {
         return this.IsSignedDecimalChar(c);
      }
      return this.IsDecimalChar(c);
   }

   public virtual bool TryParseDecimal(string text, out decimal value) {
      value = 0M;
      // Trim throws if text is null.
      text = text.Trim();
      return decimal.TryParse(text, out value);
   }

   public virtual bool TryParsePositiveDecimal(string text, out decimal value) {
      value = 0M;
      if (!this.TryParseDecimal(text, out value)) {
         return false;
      }
      // Zero passes, so "positive" here means non-negative.
      if (value < 0M) {
         return false;
      }
      return true;
   }
}
