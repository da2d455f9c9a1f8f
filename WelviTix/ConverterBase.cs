/*
 * Generic two-way converter that can be used directly in XAML markup, because ProvideValue returns
 * the instance itself. Both binding directions run through one Convert, which picks the typed
 * overload from the runtime type of the value. It then coerces the result toward the binding's
 * target type and wraps it for Nullable targets.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WelviTix
{
    public abstract class ConverterBase<TA, TB> : MarkupExtension, IValueConverter
    {
        protected CultureInfo Culture = null;
        protected object Parameter = null;

        /// <summary>
        /// from B to A
        /// </summary>
        public abstract TA Convert(TB i_X);

        /// <summary>
        /// From A to B
        /// </summary>
        public abstract TB Convert(TA i_X);

        public override object ProvideValue(IServiceProvider i_ServiceProvider)
        {
            return this;
        }

        public object Convert(object i_Value, Type i_TargetType, object i_Parameter, CultureInfo i_Culture)
        {
            // Stored so that subclass overloads, which receive only the value, can read the
            // current parameter and culture; each call overwrites them.
            Parameter = i_Parameter;
            Culture = i_Culture;

            object OutPutValue = i_Value;

            // TA is tested first, so if TA and TB are the same type the A-to-B overload wins; a
            // value of neither type passes through unconverted.
            if (i_Value is TA)
                OutPutValue = Convert((TA)i_Value);
            else if (i_Value is TB)
                OutPutValue = Convert((TB)i_Value);

            // For an int? target and a result of 2.0, ChangeType gives int 2, which is then
            // wrapped as int?.
            var type = Nullable.GetUnderlyingType(i_TargetType);

            if(type != null)
            {
                if (OutPutValue == null)
                    return Activator.CreateInstance(i_TargetType);

                OutPutValue = System.Convert.ChangeType(OutPutValue, type);

                return Activator.CreateInstance(i_TargetType, OutPutValue);
            }
            else
            {

                // Null and already-compatible values return as they are; anything else goes
                // through ChangeType.
                if (OutPutValue != null && !i_TargetType.IsInstanceOfType(OutPutValue))
                    return System.Convert.ChangeType(OutPutValue, i_TargetType);

                return OutPutValue;
            }
        }

        /// <summary>
        /// Reuses Convert, which dispatches on the value's type rather than on direction.
        /// </summary>
        public object ConvertBack(object i_Value, Type i_TargetType, object i_Parameter, CultureInfo i_Culture)
        {
            return Convert(i_Value, i_TargetType, i_Parameter, i_Culture);
        }
    }
}
