/*
 * Resolves a processor class name to a Type by loading the assembly chosen from a substring of the
 * name, returning null when no rule matches or loading fails.
 */
using System;
using System.Reflection;

namespace MY_LIB.utils
{
    public class AssemblyMapping
    {
        public static Type getProcessorClassType(string className)
        {
            // IndexOf > 0 needs the marker after the first character, so "PassportServerProcessor"
            // alone maps to null while "X.PassportServerProcessor" matches. The EPassport test
            // must come first because its marker contains the Passport one.
            if ( className.IndexOf("EPassportServerProcessor") > 0 )
            {
                return getClassType( Names.ASSEMBLY_NAME__E_PASSPORT_DRIVER , Names.ASSEMBLY_NAME__E_PASSPORT_DRIVER + className );
            }
            else
            {
                if ( className.IndexOf("PassportServerProcessor") > 0 )
                {
                    return getClassType( Names.ASSEMBLY_NAME__PASSPORT_DRIVER , Names.ASSEMBLY_NAME__PASSPORT_DRIVER + className );
                }
                else
                {
                    if ( className.IndexOf("SessionManager") > 0 )
                    {
                        // Only this case uses the class name as given; the others prefix it with
                        // the assembly name.
                        return getClassType( Names.ASSEMBLY_NAME__IMS , className );      
                    }
                    else
                    {
                        if ( className.IndexOf("HardwareListProcessor") > 0 )
                        {
                            return getClassType( Names.ASSEMBLY_NAME__IMS , Names.ASSEMBLY_NAME__IMS + className );   
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }            
        }

        public static Type getClassType(string assemblyName, string className)
        {
            try
            {
                Assembly assembly = Assembly.LoadWithPartialName( assemblyName );
                // GetType with true throws on an unknown type, so every failure ends in the catch,
                // is printed to the console and returns null.
                return assembly.GetType( className , true );
            }
            catch( Exception e )
            {                
                Console.WriteLine(e.ToString());
                return null;
            }
        }

        public AssemblyMapping()
        {
        }
    }
}
