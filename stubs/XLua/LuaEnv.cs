// Stands in for XLua's LuaEnv: one native Lua 5.4 state (KeraLua) with its ObjectTranslator, the global CS table
// through which Lua reaches C# types, DoString, and the global table. Also LuaTable and LuaException.
using System;
using System.Text;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        // The helpers the runtime keeps in Lua: the error handler (message plus traceback), the trampoline that raises
        // the error a C# function reports, the makers of object and class metatables, and the CS namespace tables.
        const string InitChunk = @"
local type, error, setmetatable = type, error, setmetatable
local traceback = debug.traceback
local function check(ok, ...)
    if ok then return ... end
    error((...), 0)
end
local nsmeta = {}
local env = {}
function env.err(e)
    if type(e) == 'string' then return traceback(e, 2) end
    return e
end
function env.wrap(f)
    return function(...) return check(f(...)) end
end
function env.objmeta(meta, methods, getters, setters, fget, fset, gc, tostr, eq)
    meta.__index = function(o, k)
        local v = methods[k]
        if v ~= nil then return v end
        local g = getters[k]
        if g ~= nil then return g(o) end
        return fget(o, k)
    end
    meta.__newindex = function(o, k, v)
        local s = setters[k]
        if s ~= nil then s(o, v) else fset(o, k, v) end
    end
    meta.__gc, meta.__tostring, meta.__eq, meta.__csobj = gc, tostr, eq, true
end
function env.clsmeta(cls, meta, getters, setters, fget, fset)
    meta.__index = function(t, k)
        local g = getters[k]
        if g ~= nil then return g() end
        return fget(t, k)
    end
    meta.__newindex = function(t, k, v)
        local s = setters[k]
        if s ~= nil then s(v) else fset(t, k, v) end
    end
    setmetatable(cls, meta)
end
function env.newns(fqn) return setmetatable({['.fqn'] = fqn}, nsmeta) end
function env.setcs(index) nsmeta.__index = index; CS = env.newns(nil) end
env.cache = setmetatable({}, {__mode = 'v'})
return env
";

        internal readonly object luaEnvLock = new object();
        internal IntPtr rawL;
        internal ObjectTranslator translator;
        internal int errorFuncRef;
        readonly Lua lua;

        public LuaTable Global { get; private set; }

        public LuaEnv()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            rawL = lua.Handle;
            translator = new ObjectTranslator(this, rawL);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            if (lua.LoadString(InitChunk, "xlua_init") != LuaStatus.OK || lua.PCall(0, 1, 0) != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            lua.GetField(-1, "err");
            errorFuncRef = LuaAPI.luaL_ref(rawL);
            translator.Init(rawL);
            lua.Pop(1);
            lua.PushGlobalTable();
            Global = new LuaTable(LuaAPI.luaL_ref(rawL), this);
            XLua.CSObjectWrap.XLuaGenAutoRegister.Init(translator);
        }

        /// <summary>Runs a chunk and returns what it returns; a Lua error becomes a LuaException.</summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            lock (luaEnvLock)
            {
                IntPtr L = rawL;
                int oldTop = LuaAPI.lua_gettop(L);
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                if (lua.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK)
                {
                    ThrowExceptionFromError(oldTop);
                }
                // The env argument is ignored in this stub, so the chunk always runs with the
                // global table as its environment; XLua instead makes a given env table the loaded
                // chunk's environment before calling it.
                if (LuaAPI.lua_pcall(L, 0, -1, errFunc) != 0)
                {
                    ThrowExceptionFromError(oldTop);
                }
                object[] results = new object[LuaAPI.lua_gettop(L) - errFunc];
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
                }
                LuaAPI.lua_settop(L, oldTop);
                return results;
            }
        }

        /// <summary>Takes the error on top of the stack, restores the stack to oldTop and throws it.</summary>
        internal void ThrowExceptionFromError(int oldTop)
        {
            object err = translator.GetObject(rawL, -1, typeof(object));
            LuaAPI.lua_settop(rawL, oldTop);
            Exception e = err as Exception;
            if (e != null)
            {
                throw e;
            }
            throw new LuaException(err == null ? "unknown Lua error" : err.ToString());
        }

        public void Dispose()
        {
            lock (luaEnvLock)
            {
                if (rawL == IntPtr.Zero)
                {
                    return;
                }
                lua.Close();
                ObjectTranslatorPool.Instance.Remove(rawL);
                rawL = IntPtr.Zero;
            }
        }
    }

    /// <summary>A Lua table held from C#; Get reads a field without metamethods.</summary>
    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public T Get<T>(string key)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int oldTop = LuaAPI.lua_gettop(L);
                try
                {
                    LuaAPI.lua_getref(L, luaReference);
                    LuaAPI.lua_pushstring(L, key);
                    LuaAPI.State(L).RawGet(-2);
                    return (T)luaEnv.translator.GetObject(L, -1, typeof(T));
                }
                finally
                {
                    LuaAPI.lua_settop(L, oldTop);
                }
            }
        }
    }
}
