// Stand-in for the casino's game server (not the real one), for running the
// Unity client's scripts here: REST login/password/point endpoints and a
// socket.io server running roulette and funTarget rounds. All state is in memory.
const http = require('http');
const crypto = require('crypto');
const path = require('path');
const fs = require('fs');
const { Server } = require('socket.io');

const PORT = Number(process.env.PORT) || 3000;
const ROUND_SECONDS = Number(process.env.ROUND_SECONDS) || 60;
const SECRET = 'stand-in-secret';

const players = JSON.parse(fs.readFileSync(path.join(__dirname, 'players.json'), 'utf8'));
const pointRequests = [];
const forgetRequests = [];
const currentSocket = new Map(); // playerId -> socket

const b64u = (s) => Buffer.from(s).toString('base64url');
const sign = (data) => crypto.createHmac('sha256', SECRET).update(data).digest('base64url');

function makeToken(p) {
  const head = b64u(JSON.stringify({ alg: 'HS256', typ: 'JWT' }));
  const body = b64u(JSON.stringify({
    id: p.id, userName: p.userName, creditPoint: Math.floor(p.creditPoint),
    name: p.name, iat: Math.floor(Date.now() / 1000),
  }));
  return `${head}.${body}.${sign(`${head}.${body}`)}`;
}

function playerFromToken(token) {
  if (typeof token !== 'string') return null;
  token = token.replace(/^Bearer\s+/i, '');
  const parts = token.split('.');
  if (parts.length !== 3) return null;
  const a = Buffer.from(sign(`${parts[0]}.${parts[1]}`));
  const b = Buffer.from(parts[2]);
  if (a.length !== b.length || !crypto.timingSafeEqual(a, b)) return null;
  try {
    const payload = JSON.parse(Buffer.from(parts[1], 'base64url').toString('utf8'));
    return players.find((p) => p.id === payload.id) || null;
  } catch {
    return null;
  }
}

function send(res, status, obj) {
  res.writeHead(status, { 'Content-Type': 'application/json' });
  res.end(JSON.stringify(obj));
}

const routes = {
  '/api/auth/player/login': (f) => {
    const p = players.find((x) => x.userName === f.userName && x.password === f.password);
    return p ? [200, { success: true, token: makeToken(p) }] : [400, { error: 'Invalid username or password' }];
  },
  '/api/auth/updatepassword': (f, p) => {
    if (!p) return [401, { error: 'Unauthorized' }];
    if (f.currentPassword !== p.password) return [200, { success: false, error: 'Current password is incorrect' }];
    p.password = f.newPassword;
    return [200, { success: true }];
  },
  '/api/players/point': (f, p) => {
    if (!p) return [401, { error: 'Unauthorized' }];
    pointRequests.push({ playerId: f.playerId, point: f.point, comment: f.Comment, by: p.id, at: Date.now() });
    return [200, { success: true }];
  },
  '/api/auth/forgetPassword': (f) => {
    if (!players.some((x) => x.userName === f.userName)) return [200, { success: false, error: 'User not found' }];
    forgetRequests.push({ userName: f.userName, at: Date.now() });
    return [200, { success: true }];
  },
};

const server = http.createServer((req, res) => {
  const url = req.url.split('?')[0];
  const route = routes[url];
  if (req.method !== 'POST' || !route) return send(res, 404, { error: 'Not found' });
  let raw = '';
  req.on('data', (c) => { raw += c; });
  req.on('end', () => {
    const form = Object.fromEntries(new URLSearchParams(raw));
    const [status, body] = route(form, playerFromToken(req.headers.authorization));
    send(res, status, body);
  });
});

const io = new Server(server, { cors: { origin: '*' }, transports: ['polling', 'websocket'] });

const games = {
  roulette: { draw: () => ({ data: randInt(0, 37) }) },
  funTarget: { draw: () => ({ data: randInt(0, 9), x: randInt(1, 3) }) },
};
function randInt(min, max) { return min + Math.floor(Math.random() * (max - min + 1)); }

function winOf(gameName, bet, r) {
  if (gameName === 'roulette') {
    let win = 0;
    for (const e of bet) {
      const nums = Object.entries(e).find(([k]) => k !== 'amount');
      const list = nums && Array.isArray(nums[1]) ? nums[1].map(Number) : [];
      if (list.includes(r.data)) win += Math.floor((Number(e.amount) || 0) * 36 / list.length);
    }
    return win;
  }
  return Math.floor((bet[String(r.data)] || 0) * 9 * r.x);
}

function startRound(gameName) {
  const g = games[gameName];
  g.start = Date.now();
  g.bets = new Map();
  setTimeout(() => endRound(gameName), ROUND_SECONDS * 1000);
}

function endRound(gameName) {
  const g = games[gameName];
  const r = g.draw();
  g.history.unshift(r.data);
  g.history.length = 15;
  io.to(gameName).emit('res', { en: 'result', data: { gameName, ...r } });
  for (const [playerId, bet] of g.bets) {
    const win = winOf(gameName, bet, r);
    const p = players.find((x) => x.id === playerId);
    if (win > 0 && p) {
      p.creditPoint += win;
      const s = currentSocket.get(playerId);
      if (s) s.emit('res', { en: 'winner', data: { gameName, data: { winAmount: win } } });
    }
  }
  startRound(gameName);
}

for (const name of Object.keys(games)) {
  games[name].history = Array.from({ length: 15 }, () => games[name].draw().data);
  startRound(name);
}

function own(socket, p, logoutOld) {
  const old = currentSocket.get(p.id);
  if (logoutOld && old && old !== socket) old.emit('logout', { message: 'You are logged in on another device.' });
  currentSocket.set(p.id, socket);
  socket.data.playerId = p.id;
}

io.on('connection', (socket) => {
  socket.on('checkLogin', (msg) => {
    const p = playerFromToken(msg && msg.token);
    if (p) own(socket, p, true);
  });

  socket.on('join', (msg) => {
    const p = playerFromToken(msg && msg.token);
    const gameName = msg && msg.gameName;
    const g = games[gameName];
    if (!p || !g) return;
    socket.join(gameName);
    own(socket, p, false);
    const bet = g.bets.get(p.id);
    socket.emit('res', {
      en: 'join',
      data: {
        gameName,
        gameData: bet ? [{ position: bet }] : [],
        time: Math.round((Date.now() - g.start) / 100) / 10,
        numbers: g.history.slice(),
        creditPoint: Math.floor(p.creditPoint),
      },
    });
  });

  socket.on('placeBet', (msg) => {
    msg = msg || {};
    const gameName = msg.gameName;
    const g = games[gameName];
    const p = players.find((x) => x.id === msg.playerId) || players.find((x) => x.id === socket.data.playerId);
    const betPoint = Number(msg.betPoint);
    let error = null;
    if (!g) error = 'Unknown game';
    else if (!p) error = 'Unknown player';
    else if (Date.now() - g.start >= ROUND_SECONDS * 1000) error = 'Round is not running';
    else if (!(betPoint >= 0)) error = 'Invalid bet';
    else if (betPoint > p.creditPoint) error = 'Not enough credit';
    if (error) return socket.emit('res', { en: 'placeBet', data: { gameName, error } });
    p.creditPoint -= betPoint;
    if (gameName === 'roulette') {
      const list = g.bets.get(p.id) || [];
      list.push(...(Array.isArray(msg.position) ? msg.position : []));
      g.bets.set(p.id, list);
    } else {
      const sums = g.bets.get(p.id) || {};
      for (const [k, v] of Object.entries(msg.position || {})) sums[k] = (sums[k] || 0) + Number(v);
      g.bets.set(p.id, sums);
    }
    socket.emit('res', { en: 'placeBet', data: { gameName } });
  });

  socket.on('leaveRoom', (msg) => {
    if (msg && msg.gameName) socket.leave(msg.gameName);
  });

  socket.on('disconnect', () => {
    const id = socket.data.playerId;
    if (id && currentSocket.get(id) === socket) currentSocket.delete(id);
  });
});

server.listen(PORT, '127.0.0.1', () => {
  console.log(`game server stand-in listening on http://127.0.0.1:${PORT}`);
});
